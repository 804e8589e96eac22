using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_LootManager : MonoBehaviour
{
	public static scr_LootManager instance { get; private set; }

	void Awake()
	{
		instance = this;
	}

	public void InitRoom(scr_Room room)
	{
	}

	public void SpawnRoomLoot(scr_Room room)
	{
	}

	public GameObject SpawnChest(LoF.chestTypeEnum type, Vector3 position, bool flag1, bool locked)
	{
		return default;
	}

	public void SpawnLoot(lootType type, Vector3 position, int value, int count, bool flag1, bool save)
	{
	}
}
