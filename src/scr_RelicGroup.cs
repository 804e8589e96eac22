using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_RelicGroup
{
	public scr_Power relicSnipe = new scr_Power { powerName = "RelicSnipe" };

	public void SetActive(scr_Power relic, bool active, int level)
	{
		relic.currentStatus = active ? aptitudeStateEnum.Active : aptitudeStateEnum.Inactive;
		relic.level = level;
	}
}
