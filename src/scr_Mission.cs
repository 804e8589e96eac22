using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Mission
{
	public int uniqueID;
	public int rank;

	public void SetSelected(bool selected)
	{
	}
}
