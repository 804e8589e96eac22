using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using LoF;

/// <summary>
/// The player's control settings (stick size and sensitivity), saved under "ControlsPrefs".
/// </summary>
public class ControlsPrefManager : MonoBehaviour
{
	public static ControlsPrefManager Instance { get; private set; }
	public float stickSize = 1f;
	public float stickSensitivity = 1f;
	public float defaultStickSize = 1f;
	public float defaultStickSensitivity = 1f;

	void Awake()
	{
		Instance = this;
	}

	// The defaults, without touching the save: the controls tutorial runs with them.
	public void ResetControlsValue()
	{
		stickSize = defaultStickSize;
		stickSensitivity = defaultStickSensitivity;
	}

	public void TryLoadDataValue()
	{
		JSONObject t_Data = scr_SaveManager.instance.GetJson("ControlsPrefs");
		if (t_Data == null)
			return;

		stickSize = (float)t_Data["stickSize"].Number;
		stickSensitivity = (float)t_Data["stickSensitivity"].Number;
	}
}
