/*
 * A scene-wide instance, set in Awake, that hides the child indicators on Reset and shows them on
 * ShowAll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_OffScreen_Indicator_Manager : MonoBehaviour
{
	public static scr_OffScreen_Indicator_Manager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	// The indicators are this object's children.
	void ShowIndicators(bool show)
	{
		// Iterating a Transform visits only its direct children.
		foreach (Transform indicator in transform)
		{
			indicator.gameObject.SetActive(show);
		}
	}

	public void Reset()
	{
		ShowIndicators(false);
	}

	public void ShowAll()
	{
		ShowIndicators(true);
	}
}
