using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Achievement
{
	public scr_Unlock unlockable1;

	public void ProcessUnlocks()
	{
	}
}
