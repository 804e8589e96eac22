using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Boomlagoon.JSON;
using LoF;

public class scr_SaveManager : MonoBehaviour
{
	public static scr_SaveManager instance { get; private set; }
	// The game's content version: a save written by an older one pops the content-update panel once.
	public int contentVersion = 1;
	JSONObject _Data;

	string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "save.json"); }
	}

	void Awake()
	{
		instance = this;
		_Data = (File.Exists(FilePath) ? JSONObject.Parse(File.ReadAllText(FilePath)) : null) ?? new JSONObject();
	}

	void OnApplicationQuit()
	{
		SaveCurrentState();
	}

	// flag: every caller passes false; it changes nothing.
	public bool GetBool(string key, bool defaultValue, bool flag = false)
	{
		JSONValue value = _Data[key];
		return value != null ? value.Boolean : defaultValue;
	}

	public void SetBool(string key, bool value)
	{
		_Data[key] = value;
	}

	// Null when nothing is saved under the key.
	public JSONObject GetJson(string key)
	{
		JSONValue value = _Data[key];
		return value != null ? value.Obj : null;
	}

	public void SetJson(string key, JSONObject value)
	{
		_Data[key] = value;
	}

	public bool MustPopContentPopup()
	{
		JSONValue saved = _Data["ContentVersion"];
		if (saved != null && saved.Number >= contentVersion)
		{
			return false;
		}
		_Data["ContentVersion"] = contentVersion;
		return true;
	}

	public void SaveCurrentState()
	{
		File.WriteAllText(FilePath, _Data.ToString());
	}
}
