using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Loot_Chest : MonoBehaviour
{
	public LoF.chestTypeEnum chestType;
	public bool locked;
	public bool opened;

	public void AddLoot(lootType type)
	{
	}
}
