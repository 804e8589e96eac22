using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;
using Norvinex.Tools;

/// <summary>
/// A black curtain that slides in and out over slideTime unscaled seconds; position is 1 when
/// fully shown.
/// </summary>
public class scr_BlackSlider : MonoBehaviour
{
	public bool isShown;
	public float slideTime = 0.5f;
	public float position;

	Coroutine _Slide;

	public Coroutine HideAndWait()
	{
		HideSlider(false);
		return _Slide;
	}

	public void HideSlider(bool instant)
	{
		Slide(false, instant);
	}

	public void ShowSlider(bool instant)
	{
		Slide(true, instant);
	}

	void Slide(bool show, bool instant)
	{
		isShown = show;
		if (_Slide != null)
			StopCoroutine(_Slide);
		_Slide = StartCoroutine(Utils.LerpUnscaled(position, show ? 1 : 0, instant ? 0 : slideTime, p => position = p));
	}
}
