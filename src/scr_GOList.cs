using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_GOList : MonoBehaviour
{
	public static scr_GOList Instance { get; private set; }
	public List<scr_NmeMain> nmes;
	public List<GameObject> aggroZoneList;
	public GameObject astar;
	public scr_Room currentActiveRoom;
	public CharacterEnum currentCharacter;

	void Awake()
	{
		Instance = this;
	}

	public scr_Avatar GetCurrentAvatarScript()
	{
		return default;
	}

	public scr_Camera GetCameraScript()
	{
		return default;
	}

	public scr_Player GetPlayerScript()
	{
		return default;
	}

	public GameObject GetController(string name)
	{
		return default;
	}

	public GameObject GetCurrentRoom()
	{
		return default;
	}

	public scr_EnemyManager GetCurrentRoomEnemyManager()
	{
		return default;
	}

	public GameObject GetLobby()
	{
		return default;
	}

	public void AddRoomToList(scr_Room room)
	{
	}

	public void ClearRagdolls()
	{
	}

	public void ClearAllAggroZoneFromList()
	{
	}

	public void DeleteAllProjectile()
	{
	}
}
