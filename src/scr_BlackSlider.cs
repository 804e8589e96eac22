using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_BlackSlider : MonoBehaviour
{
	public bool isShown;

	public Coroutine HideAndWait()
	{
		return default;
	}

	public void HideSlider(bool flag)
	{
	}

	public void ShowSlider(bool flag)
	{
	}
}
