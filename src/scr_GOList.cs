/*
 * Other scripts reach scene objects through Instance, assigned in Awake; the getters return stored
 * references, and the clear methods destroy tracked objects before emptying their lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Registry of the live scene objects: avatar, player, camera, controllers, rooms, enemies, aggro
/// zones, ragdolls, projectiles and the lobby. Each registered kind adds itself to its list.
/// </summary>
public class scr_GOList : MonoBehaviour
{
	public static scr_GOList Instance { get; private set; }
	public scr_Avatar avatar;
	public scr_Player player;
	public scr_Camera cameraScript;
	public List<GameObject> controllers;
	public GameObject lobby;
	public GameObject astar;
	public scr_Room currentActiveRoom;
	public CharacterEnum currentCharacter;
	public List<scr_Room> rooms = new List<scr_Room>();
	public List<scr_NmeMain> nmes = new List<scr_NmeMain>();
	public List<GameObject> aggroZoneList = new List<GameObject>();
	public List<scr_Ragdoll> ragdolls = new List<scr_Ragdoll>();
	public List<scr_Projectile> projectiles = new List<scr_Projectile>();

	void Awake()
	{
		Instance = this;
	}

	public scr_Avatar GetCurrentAvatarScript()
	{
		return avatar;
	}

	public scr_Camera GetCameraScript()
	{
		return cameraScript;
	}

	public scr_Player GetPlayerScript()
	{
		return player;
	}

	/// <summary>
	/// Returns the first controller whose GameObject name matches exactly, or null when none does.
	/// </summary>
	public GameObject GetController(string name)
	{
		return controllers.Find(c => c.name == name);
	}

	public GameObject GetCurrentRoom()
	{
		// Unity's overloaded bool test treats a destroyed room as missing, so this returns null
		// then too.
		return currentActiveRoom ? currentActiveRoom.gameObject : null;
	}

	public scr_EnemyManager GetCurrentRoomEnemyManager()
	{
		// Null whenever GetCurrentRoom would be null.
		return currentActiveRoom ? currentActiveRoom.nmeManager : null;
	}

	public GameObject GetLobby()
	{
		return lobby;
	}

	public void AddRoomToList(scr_Room room)
	{
		rooms.Add(room);
	}

	public void ClearRagdolls()
	{
		foreach (scr_Ragdoll ragdoll in ragdolls)
		{
			// Entries already destroyed are skipped, yet the whole list is emptied afterwards.
			if (ragdoll)
				Destroy(ragdoll.gameObject);
		}
		ragdolls.Clear();
	}

	public void ClearAllAggroZoneFromList()
	{
		// Unlike the other clear methods, this only empties the list and destroys none of the zone
		// objects.
		aggroZoneList.Clear();
	}

	public void DeleteAllProjectile()
	{
		foreach (scr_Projectile projectile in projectiles)
		{
			// Same pattern as ClearRagdolls: destroyed entries are skipped before the list is
			// cleared.
			if (projectile)
				Destroy(projectile.gameObject);
		}
		projectiles.Clear();
	}
}
