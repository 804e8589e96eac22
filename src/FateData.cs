using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class FateData
{
	public int videoIndex;
	public string uniqueName;
}
