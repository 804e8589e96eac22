using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_PowerGroup
{
	public void SetActive(scr_Power power, bool flag1, bool flag2)
	{
	}

	public List<scr_Power> GetActivePower()
	{
		return default;
	}
}
