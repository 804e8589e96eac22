/*
 * Developer switches set in the Inspector, reached through Instance, which Awake assigns without
 * any check, so a later copy replaces an earlier one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_DevManager : MonoBehaviour
{
	public static scr_DevManager Instance { get; private set; }
	public bool Skip;
	public bool skipAll;
	public bool cheatMode;
	public bool disableMission;
	/// <summary>
	/// Only enableLoadAndSave starts on; debugTimeRatio defaults to 1.
	/// </summary>
	public bool enableLoadAndSave = true;
	public bool forceMysteryLoot;
	public lootType mysteryRoomLoot;
	public float debugTimeRatio = 1f;
	public bool useSpecificLevel;
	public int levelForTest;
	public bool useSpecificRoom;
	public bool useSpecificRoomForAll;
	public bool testAllCombat;
	public bool testAllRoom;
	public bool useGoldCard;
	public bool useTrapCard;
	public roomTypeEnum roomType;
	public combatType combatRoomType;
	public rewardType reward;
	public specialRoom mysteryRoomType;
	public string roomForTest;
	public string configForRoomForTest;

	void Awake()
	{
		Instance = this;
	}
}
