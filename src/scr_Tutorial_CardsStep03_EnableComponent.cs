using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A hint of the cards tutorial's step-3 panel: its tween plays again from the start each time
/// the panel is shown.
/// </summary>
public class scr_Tutorial_CardsStep03_EnableComponent : MonoBehaviour
{
	public UITweener tween;

	public void ReInit()
	{
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
