using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_MobilityGroup : scr_PowerGroup
{
	public scr_Power dmgThrough;

	public void ResetStartingStatusForTutorial()
	{
	}

	public void RefreshStatus(bool flag)
	{
	}

	public void SetActive(scr_Power power, bool flag1, bool flag2)
	{
	}
}
