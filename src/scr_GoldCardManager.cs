using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_GoldCardManager : MonoBehaviour
{
	public static scr_GoldCardManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void ApplyChallengeMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyCombatMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyGlyphMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyMysteryMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyRessourceMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyShopMods(scr_RoomConfig cfg)
	{
	}

	public void ApplyUpgradeMods(scr_RoomConfig cfg)
	{
	}
}
