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

	public void Reset()
	{
	}

	public void ShowAll()
	{
	}
}
