using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_SaveManager : MonoBehaviour
{
	public static scr_SaveManager instance { get; private set; }

	void Awake()
	{
		instance = this;
	}

	public bool GetBool(string key, bool defaultValue, bool flag = false)
	{
		return default;
	}

	public void SetBool(string key, bool value)
	{
	}

	public Boomlagoon.JSON.JSONObject GetJson(string key)
	{
		return default;
	}

	public void SetJson(string key, Boomlagoon.JSON.JSONObject value)
	{
	}

	public bool MustPopContentPopup()
	{
		return default;
	}

	public void SaveCurrentState()
	{
	}
}
