using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class ToLoad
{
	public ToLoad(string name, string path, Vector3 position, Vector3 rotation, Vector3 scale)
	{
	}

	public GameObject Instantiate()
	{
		return default;
	}
}
