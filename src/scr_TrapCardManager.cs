using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Turns a room card into its trap version: the card is marked as a trap and its room locks the
/// player in when entered.
/// </summary>
public class scr_TrapCardManager : MonoBehaviour
{
	public static scr_TrapCardManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void ApplyMysteryMods(scr_RoomConfig cfg)
	{
		cfg.isTrap = true;
		cfg.locked = true;
	}

	public void ApplyShopMods(scr_RoomConfig cfg)
	{
		cfg.isTrap = true;
		cfg.locked = true;
	}

	public void ApplyUpgradeMods(scr_RoomConfig cfg)
	{
		cfg.isTrap = true;
		cfg.locked = true;
	}
}
