using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_TrapCardManager : MonoBehaviour
{
	public static scr_TrapCardManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void ApplyMysteryMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyShopMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyUpgradeMods(scr_RoomConfig cfg)
	{
	}
}
