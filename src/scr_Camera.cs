using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Camera : MonoBehaviour
{
	public scr_Cursor cursor;

	public void SetSpecialLightIntensity(float intensity)
	{
	}

	public void SetForLevel()
	{
	}
}
