using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Turns a room card into its gold version: the card is marked gold and its room gets the better
/// content of its type.
/// </summary>
public class scr_GoldCardManager : MonoBehaviour
{
	public static scr_GoldCardManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void ApplyChallengeMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.reward = rewardType.Big;
	}

	public void ApplyCombatMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.containModifier = true;
		cfg.modifierType = modifierTypeEnum.GoldMonster;
	}

	public void ApplyGlyphMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.containMaxGlyph = true;
	}

	public void ApplyMysteryMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.containChest = true;
	}

	public void ApplyRessourceMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.containMaxHealth = true;
	}

	public void ApplyShopMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.containShop = true;
		cfg.special = specialRoom.DoubleShop;
	}

	public void ApplyUpgradeMods(scr_RoomConfig cfg)
	{
		cfg.isGold = true;
		cfg.containUpgrade = true;
		cfg.containMaxMobility = true;
	}
}
