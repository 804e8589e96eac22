using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_PassiveGroup : scr_PowerGroup
{
	public scr_Power levitation;
	public scr_Power masterKey;

	public void SetActive(scr_Power power, bool flag1, bool flag2)
	{
	}

	public List<scr_Power> GetActivePower()
	{
		return default;
	}
}
