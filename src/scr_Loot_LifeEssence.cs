using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Loot_LifeEssence : scr_Loot
{
	/// <summary>
	/// Life essence does not outlast its room.
	/// </summary>
	public void Disappear()
	{
		Destroy(gameObject);
	}
}
