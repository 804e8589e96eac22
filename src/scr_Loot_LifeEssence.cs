using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Loot_LifeEssence : scr_Loot
{
	public void Disappear()
	{
	}
}
