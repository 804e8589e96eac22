using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// An on-screen stick; its visuals are its children.
/// </summary>
public class ControllerScript : MonoBehaviour
{
	// Kept hidden: a touch does not show the stick (touch handling is outside this fragment).
	public bool Hidden;
	public bool canBlink;

	// instant: the stand-in has no hide animation; it changes nothing.
	public void Hide(bool instant)
	{
		foreach (Transform t_Child in transform)
			t_Child.gameObject.SetActive(false);
	}

	public void SetCanBlink(bool canBlink)
	{
		this.canBlink = canBlink;
	}
}
