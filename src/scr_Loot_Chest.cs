using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A chest in a room and the loot it holds.
/// </summary>
public class scr_Loot_Chest : MonoBehaviour
{
	public LoF.chestTypeEnum chestType;
	public bool locked;
	public bool opened;
	public List<lootType> loots = new List<lootType>();

	public void AddLoot(lootType type)
	{
		loots.Add(type);
	}
}
