using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A scene object of the controls tutorial that is active only in the phases its steps flag
/// (index = phase - 1); the manager applies them at each phase start.
/// </summary>
public class scr_TutorialGameobjectController : MonoBehaviour
{
	public bool[] steps;

	void Awake()
	{
		scr_TutorialManager.Instance.ControlledGameobject.Add(this);
	}
}
