using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class ControllerScript : MonoBehaviour
{
	public bool Hidden;

	public void Hide(bool flag)
	{
	}

	public void SetCanBlink(bool canBlink)
	{
	}
}
