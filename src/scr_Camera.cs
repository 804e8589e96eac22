using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The game camera's script: the cursor, the special light of the last level, the level setup.
/// </summary>
public class scr_Camera : MonoBehaviour
{
	public scr_Cursor cursor;
	public float specialLightIntensity = 1;
	public bool setForLevel;

	public void SetSpecialLightIntensity(float intensity)
	{
		specialLightIntensity = intensity;
	}

	public void SetForLevel()
	{
		setForLevel = true;
	}
}
