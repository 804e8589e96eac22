using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Spawns chests (Resources/Loot/Chest) and loot (Resources/Loot/loot&lt;lootType&gt;) into the current
/// room, and each room's own loot once.
/// </summary>
public class scr_LootManager : MonoBehaviour
{
	public static scr_LootManager instance { get; private set; }

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// A room without a fight holds its own loot from the entry; a combat room gets it when its
	/// fight is won (scr_EnemyManager).
	/// </summary>
	public void InitRoom(scr_Room room)
	{
		if (room.roomType != roomTypeEnum.Combat)
		{
			room.SpawnRoomLoot();
		}
	}

	/// <summary>
	/// A combat room's reward is a chest of its size at the spawn point, holding the room's glyph
	/// key; a random-loot mystery room's loot lies at its utility spawner.
	/// </summary>
	public void SpawnRoomLoot(scr_Room room)
	{
		scr_RoomConfig config = room.myConfig;
		if (config.roomType == roomTypeEnum.Combat && config.reward != rewardType.None)
		{
			GameObject chest = SpawnChest((chestTypeEnum)(int)config.reward, room.GetComponentInChildren<wrp_SpawnPoint>().transform.position, true, false);
			if (config.containGlyphKey)
			{
				chest.GetComponent<scr_Loot_Chest>().AddLoot(lootType.GlyphKey);
			}
		}
		else if (config.roomType == roomTypeEnum.Mystery && config.special == specialRoom.RandomLoot)
		{
			SpawnLoot(config.mysteryLoot, room.GetComponentInChildren<wrp_UtilitiesSpawner_2>().transform.position, 1, 15, false, true);
		}
	}

	/// <summary>
	/// canOpen (= not locked at every call) and the pop arguments of SpawnLoot drive the spawn
	/// animation, which has no part here.
	/// </summary>
	public GameObject SpawnChest(chestTypeEnum type, Vector3 position, bool canOpen, bool locked)
	{
		GameObject go = Spawn("Chest", position);
		scr_Loot_Chest chest = go.GetComponent<scr_Loot_Chest>();
		chest.chestType = type;
		chest.locked = locked;
		return go;
	}

	public void SpawnLoot(lootType type, Vector3 position, int value, int popForce, bool pop, bool save)
	{
		string prefab = "loot" + type;
		scr_Loot loot = Spawn(prefab, position).GetComponent<scr_Loot>();
		loot.lootType = type;
		loot.Amount = value;
		loot.save = save;
		loot.objectName = prefab;
	}

	GameObject Spawn(string prefab, Vector3 position)
	{
		GameObject go = Instantiate(Resources.Load("Loot/" + prefab), position, Quaternion.identity) as GameObject;
		if (scr_GOList.Instance.currentActiveRoom)
		{
			go.transform.parent = scr_GOList.Instance.currentActiveRoom.transform;
		}
		return go;
	}
}
