using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_MobilityGroup : scr_PowerGroup
{
	public scr_MobilityGroup()
	{
		powers.Add(new scr_Power { powerName = "DmgThrough" });
	}

	public scr_Power dmgThrough { get { return GetPower("DmgThrough"); } }

	// The cards tutorial starts with every mobility power inactive; RefreshStatus applies it.
	public void ResetStartingStatusForTutorial()
	{
		foreach (scr_Power power in powers)
			power.startingStatus = aptitudeStateEnum.Inactive;
	}

	// Each power takes its starting status again; keepActive leaves active powers active.
	public void RefreshStatus(bool keepActive)
	{
		foreach (scr_Power power in powers)
			if (!keepActive || !power.IsActive)
				power.currentStatus = power.startingStatus;
	}
}
