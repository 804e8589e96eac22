using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// What the card tables are populated with: the game's room types, card by card, or the cards
/// tutorial's table (cardTutoData) while that tutorial runs.
/// </summary>
public class scr_DataManager : MonoBehaviour
{
	public static scr_DataManager Instance { get; private set; }
	public scr_CardTutoData cardTutoData = new scr_CardTutoData();
	public List<roomTypeEnum> tablePopulation = new List<roomTypeEnum>();

	bool _TutorialPopulation;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The current level's room configs become the tutorial's cards; configs the table already
	/// holds are set in place, so its cards keep them.
	/// </summary>
	public void OverridingTablePopulationForTutorial()
	{
		_TutorialPopulation = true;
		scr_Level level = scr_ResourceManager.Instance.currentLevel;
		if (level == null)
		{
			PopulateTable();
			return;
		}

		for (int i = 0; i < cardTutoData.roomTypes.Count; i++)
		{
			SetTutorialRoom(level.roomConfigList[i], i);
		}
	}

	public void ReApplyGoodTablePopulationAfterCardsTutorial()
	{
		_TutorialPopulation = false;
	}

	/// <summary>
	/// A new current level, one room config per card of the population in force.
	/// </summary>
	public void PopulateTable()
	{
		List<roomTypeEnum> population = _TutorialPopulation ? cardTutoData.roomTypes : tablePopulation;
		List<scr_RoomConfig> configs = new List<scr_RoomConfig>();
		for (int i = 0; i < population.Count; i++)
		{
			scr_RoomConfig config = new scr_RoomConfig(i);
			config.roomType = population[i];
			if (_TutorialPopulation)
			{
				SetTutorialRoom(config, i);
			}
			configs.Add(config);
		}
		scr_ResourceManager.Instance.currentLevel = new scr_Level { roomConfigList = configs };
	}

	// What the tutorial puts in a card replaces what the card power manager spread.
	void SetTutorialRoom(scr_RoomConfig config, int card)
	{
		config.roomType = cardTutoData.roomTypes[card];
		config.roomID = cardTutoData.roomIDs[card];
		config.roomTemplateIndex = cardTutoData.roomTemplates[card];
		config.nmeConfig = config.roomType == roomTypeEnum.Combat ? cardTutoData.nmeConfig : null;
		config.containPower = false;
		config.containChallenge = false;
		config.containShop = config.roomType == roomTypeEnum.Shop;
		config.containUpgrade = config.roomType == roomTypeEnum.Upgrade;
		config.locked = card == cardTutoData.lockedCard;
	}
}
