using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A scenery piece kept by its prefab (Resources/&lt;path&gt;&lt;name&gt;) and placement, built again each
/// time its room is enabled.
/// </summary>
[System.Serializable]
public class ToLoad
{
	public string name;
	public string path;
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 scale;

	public ToLoad(string name, string path, Vector3 position, Vector3 rotation, Vector3 scale)
	{
		this.name = name;
		this.path = path;
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
	}

	public GameObject Instantiate()
	{
		GameObject go = Object.Instantiate(Resources.Load(path + name), position, Quaternion.Euler(rotation)) as GameObject;
		go.transform.localScale = scale;
		return go;
	}
}
