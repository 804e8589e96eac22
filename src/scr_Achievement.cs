using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Achievement
{
	public scr_Unlock unlockable1;

	// Applies what completing the achievement unlocks.
	public void ProcessUnlocks()
	{
		if (unlockable1)
			unlockable1.Process(true);
	}
}
