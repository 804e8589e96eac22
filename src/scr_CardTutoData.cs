using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The cards tutorial's prices and table. Room IDs follow
/// scr_TutorialManager.GetCompletedStatus_CardsTutorialRoom, which maps them back to cards 0 to 10;
/// no ID maps to card 11 (its 14 maps to slot 12), and nothing asks for that card's status.
/// </summary>
[System.Serializable]
public class scr_CardTutoData
{
	public int jumpPrice = 50;
	public List<ShopItem> shopItems = new List<ShopItem> { new ShopItem { price = 30 }, new ShopItem { price = 20 } };
	public List<roomTypeEnum> roomTypes = new List<roomTypeEnum>
	{
		roomTypeEnum.Combat, roomTypeEnum.Combat, roomTypeEnum.Combat, roomTypeEnum.Combat,
		roomTypeEnum.Combat, roomTypeEnum.Shop, roomTypeEnum.Upgrade, roomTypeEnum.Combat,
		roomTypeEnum.Combat, roomTypeEnum.Combat, roomTypeEnum.Combat, roomTypeEnum.Combat,
	};
	public List<int> roomIDs = new List<int> { 0, 1, 3, 4, 5, 6, 7, 9, 13, 11, 12, 14 };
	// The template each card's room is built from, and the enemy config of its combat rooms.
	public List<string> roomTemplates = new List<string>
	{
		"1_Tuto", "1_Tuto", "1_Tuto", "1_Tuto", "1_Tuto", "Shop", "Upgrade", "1_Tuto", "1_Tuto", "1_Tuto", "1_Tuto", "1_Tuto",
	};
	public string nmeConfig = "config_1_Tuto_1";
	// Opened with the key bought in the shop.
	public int lockedCard = 4;
}
