using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_RelicGroup
{
	public scr_Power relicSnipe;

	public void SetActive(scr_Power relic, bool active, int level)
	{
	}
}
