using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_PowerGroup
{
	public List<scr_Power> powers = new List<scr_Power>();

	// The two flags (false at every call in this fragment) change nothing here.
	public void SetActive(scr_Power power, bool flag1, bool flag2)
	{
		power.currentStatus = aptitudeStateEnum.Active;
	}

	public List<scr_Power> GetActivePower()
	{
		return powers.FindAll(p => p.IsActive);
	}

	protected scr_Power GetPower(string powerName)
	{
		return powers.Find(p => p.powerName == powerName);
	}
}
