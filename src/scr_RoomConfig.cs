/*
 * Serializable record of one room's generated state: its type and special kind, the rewards, the
 * loot and chests it holds, boss and elite choices, and altar state. scr_Room copies it in Setup
 * and writes loot back into it. The containChallenge and containBossRune setters remember that a
 * challenge or boss rune once existed after being cleared. The stored seed can be swapped into
 * Unity's global Random so a room's draws repeat, and ConfigureMystery and ChooseUpgradeCardType
 * pick content from weighted tables.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The contain flags are set from live room contents by scr_Room and are mostly cleared together by
/// ResetContainData.
/// </summary>
[System.Serializable]
public class scr_RoomConfig // class that holds the roomType enum and a value indicating whether or not the configured room is enterable
{

	public LoF.roomTypeEnum			roomType;
	public LoF.specialRoom			special;
	public LoF.upgradeType			upgrade;
	public LoF.combatType			combat;
	public LoF.rewardType			reward;
	public LoF.lootType				mysteryLoot;
	public LoF.challengeTypeEnum	challengeType;
	public LoF.challengeRewardEnum	challengeReward;
	public LoF.modifierTypeEnum		modifierType;
	public ModifierReward			modifierReward;

	/// <summary>
	/// Not serialized, so the count restarts at 0 after deserialization while altarInfos keeps its
	/// entries, and earlier entries are handed out again.
	/// </summary>
	[System.NonSerialized]
	private int						_CurrentAltarId;
	public bool						containKey;
	public bool						containGlyphKeyLoot;
	public bool						containHealth;
	public bool						containMaxHealth;
	public bool						containPower;
	public bool						containKarma;
	public bool						containShop;
	public bool						containMaxGlyph;
	public bool						containMaxMobility;
	public bool						containBossReveal;
	public bool						containCompass;
	public bool						containBypass;
	public bool						containExtraCard;
	private bool					_ContainChallenge;	// From now, containChallenge will not erase the fact that the room had a challenge
	private bool					_WasChallenge;
	public bool						_CanBeTranslucent;
	public bool						_ForceTranslucent;
	public bool						containModifier;
	private bool					_ContainBossRune;
	/// <summary>
	/// Consumed and cleared by scr_Room.Start through SpawnRoomSavedLoot.
	/// </summary>
	public bool						mustSpawnLoot;
	public bool						containGlyphKey;
	public bool						containChest;
	public bool						containGlyph;
	public bool						containUpgrade;
	public bool						upgradePurchased;
	public bool						isGold;
	public bool						isTrap;
	public bool						isSkip;
	public bool						EndStatSent;
	
	public int						randomSeed;

	public LoF.colorType			colorType;
	public LoF.colorType			oldColorType;

	// Indexes
	public int						roomID;
	public bool						specialLootSpawned;
	public bool						toFaceUp;
	public bool						visited;
	public bool						hidden;
	public bool						locked;		// room that block the player when he enter (not when he arrive)
	public string					nmeConfig;
	public string					roomTemplateIndex;
	public List<string>				selectedBossID;
	public Dictionary<int, List<string>>	selectedEliteID;
	public Dictionary<int, List<int>>		selectedElitePossibilityIndex;
	public Dictionary<int, int>				selectedEliteQuantity;

	public bool roomTypeIsOverriden = false;
	public int overrideLevelIndex = 0;
	public bool WasBossRune = false;


	public List<AltarInfo> altarInfos = new List<AltarInfo>();
	public List<Loot> containedLoots = new List<Loot>();
	public List<Chest> containedChests = new List<Chest>();

	public bool enterable = true;
	public bool faceDown = true;



	/// <summary>
	/// Calls Random.Range first so the generator advances before its seed is captured as this
	/// room's seed. The type starts as UNUSED.
	/// </summary>
	public					scr_RoomConfig( int rmID )
	{
		Random.Range(0,1);
		randomSeed = Random.seed;

		roomID = rmID;
		roomType = LoF.roomTypeEnum.UNUSED;

		selectedBossID = new List<string>();
		selectedEliteID = new Dictionary<int, List<string>>();
		selectedElitePossibilityIndex = new Dictionary<int, List<int>>();
		selectedEliteQuantity = new Dictionary<int, int>();
	}

	/// <summary>
	/// Clearing the flag after it was true sets _WasChallenge, which is never unset.
	/// </summary>
	public bool				containChallenge { 
		get { return _ContainChallenge; }
		set {
			if (!value && _ContainChallenge) _WasChallenge = true;
			_ContainChallenge = value; }
	}
	public bool wasChallenge
	{
		get { return _ContainChallenge || _WasChallenge; }
	}

	/// <summary>
	/// Going from true to false sets WasBossRune, which HadBoss reads.
	/// </summary>
	public bool				containBossRune { 
		get { return _ContainBossRune; }
		set {
			if (!value && _ContainBossRune) WasBossRune = true; _ContainBossRune = value; } }

	/// <summary>
	/// True while a glyph key lies in the room as loot, or when the room holds one and still has a
	/// chest or has not been visited.
	/// </summary>
	public bool				unlootedGlyphKey { get { return containGlyphKeyLoot || (containGlyphKey && (containChest || !visited)); } }

	public bool				randomIsDeterminist						{ get; set; }

	/// <summary>
	/// The guards keep the swap to one per Start and Stop pair. Between the two calls the global
	/// Random runs on this room's seed, and Stop restores the caller's seed.
	/// </summary>
	public void				StartPredeterminedRandom()
	{
		if (randomIsDeterminist)
		{
			return;
		}

		randomIsDeterminist = true;
		SwitchRandom();
	}

	public void				StopPredeterminedRandom()
	{
		if (!randomIsDeterminist)
		{
			return;
		}
		randomIsDeterminist = false;
		SwitchRandom();
	}

	/// <summary>
	/// Swaps the global seed and randomSeed, so the same method both installs and restores a seed.
	/// </summary>
	private void			SwitchRandom()
	{
		int savedSeed = Random.seed;
		Random.seed = randomSeed;
		randomSeed = savedSeed;
	}

	public void				SetColorType( LoF.colorType color )
	{
		colorType = color;
		oldColorType = color;
	}

	public bool				faceUp { get { return !faceDown; } }

	public bool HaveBoss { get { return containBossRune; } }
	public bool HadBoss { get { return HaveBoss || WasBossRune; } }


	public int				m_Step														{ get; set; }

	/// <summary>
	/// Copies only a subset of fields. containBossRune goes through its setter, so copying false
	/// over true sets WasBossRune here.
	/// </summary>
	public void Copy( scr_RoomConfig toCopy )
	{
		roomType = toCopy.roomType;
		special = toCopy.special;
		upgrade = toCopy.upgrade;
		combat = toCopy.combat;
		reward = toCopy.reward;
		containBossRune = toCopy.containBossRune;
		colorType = toCopy.colorType;
		oldColorType = toCopy.oldColorType;
		roomID = toCopy.roomID;
		enterable = toCopy.enterable;
		faceDown = toCopy.faceDown;
		visited = toCopy.visited;
		hidden = toCopy.hidden;
		locked = toCopy.locked;
		nmeConfig = toCopy.nmeConfig;
		roomTemplateIndex = toCopy.roomTemplateIndex;
	}

	public void SetBossRoom(int overrideLevel = 0)
	{
		roomType = LoF.roomTypeEnum.Combat;
		combat = LoF.combatType.Medium;
		reward = LoF.rewardType.None;
		containBossRune = true;
		overrideLevelIndex = overrideLevel;
	}

	/// <summary>
	/// The reward is diff or diff + 1 with even odds; for example, diff 2 gives reward 2 or 3.
	/// </summary>
	public void SetRoomDifficulty(int diff)
	{
		roomType = LoF.roomTypeEnum.Combat;
		combat = (LoF.combatType)diff;
		reward = (Random.Range(0, 2) == 0) ? (LoF.rewardType)diff : (LoF.rewardType)diff + 1;
	}

	/// <summary>
	/// Uses only the first character of roomTemplateIndex. For example, "3b" gives
	/// "roomTemplate/Combat/Lvl_3/".
	/// </summary>
	public string GetRoomPath()
	{
		return roomType == LoF.roomTypeEnum.Combat ? "roomTemplate/Combat/Lvl_" + roomTemplateIndex[0] + "/" : "roomTemplate/special/";
	}

	/// <summary>
	/// Returns null for non-combat rooms. For a combat room the current difficulty's number becomes
	/// part of the folder name.
	/// </summary>
	public string GetRoomNmeConfigPath()
	{
		return roomType == LoF.roomTypeEnum.Combat ? GetRoomPath() + "Config/Difficulty " + (int)scr_GameManager.Instance.difficulty + "/" + nmeConfig : null;
	}

	/// <summary>
	/// Draws again until the result differs from notThis; with the default of -1, one draw is
	/// normally enough.
	/// </summary>
	public static int ChooseUpgradeCardType(int notThis = -1)
	{
		int[] data = scr_ResourceManager.Instance.GetUpgradeCardsTypeChancesData();
		int result = 0;
		do
		{
			result = LoF.scr_WorkManager.WeightedProbability(data);
		}
		while (result == notThis);
		return result;
	}

	/// <summary>
	/// Leaves containUpgrade, containShop, containBossRune and the challenge and modifier flags
	/// untouched.
	/// </summary>
	public void ResetContainData()
	{
		containKey = false;
		containGlyphKeyLoot = false;
		containHealth = false;
		containPower = false;
		containChest = false;
		containGlyph = false;
		containKarma = false;
		containMaxHealth = false;
		containMaxGlyph = false;
		containMaxMobility = false;
		containExtraCard = false;
		containBossReveal = false;
		containCompass = false;
		containBypass = false;
		containedChests.Clear();
		containedLoots.Clear();
	}

	public bool CanTriggerSecret()
	{
		return (roomType == LoF.roomTypeEnum.Combat);
	}


	public void ConfigureMystery( bool locked, int overrideType = -1 )
	{
		int[] data = scr_ResourceManager.Instance.GetMysteryRoomNatureData();
		int[] dataLoot = scr_ResourceManager.Instance.GetMysteryRoomRandomLootData();

		if (scr_GameManager.Instance.IsFirstRun())
		{
			// remove glitch glyph typically
			data[8] = 0;
			dataLoot[19] = 0;
		}

		this.locked = locked;
		roomType = LoF.roomTypeEnum.Mystery;

		// The weighted draw happens even when overrideType replaces it, so the number of random
		// calls stays the same.
		int result = LoF.scr_WorkManager.WeightedProbability(data);
		if (overrideType >= 0)
		{
            special = (LoF.specialRoom)overrideType;
		}
        else
        {
            special = (LoF.specialRoom)result;
        }

		switch (special)
		{
			case LoF.specialRoom.Upgrade: upgrade = (LoF.upgradeType)ChooseUpgradeCardType(); containUpgrade = true; break;
			case LoF.specialRoom.Shop:
            case LoF.specialRoom.DoubleShop: containShop = true; break;
			case LoF.specialRoom.Sacrificial:
				containShop = true;
				// The room type becomes Sacrificial only when the kind was forced through
				// overrideType.
				if (overrideType > -1)
				{
					roomType = LoF.roomTypeEnum.Sacrificial;
				}
				break;
			case LoF.specialRoom.RandomLoot:
				int resultLoot = LoF.scr_WorkManager.WeightedProbability(dataLoot);
				// The developer-forced loot applies only together with an override type.
				mysteryLoot = (overrideType >= 0 && scr_DevManager.Instance.forceMysteryLoot) ? scr_DevManager.Instance.mysteryRoomLoot : (LoF.lootType)resultLoot;
				break;
		}
	}

	/// <summary>
	/// Returns the next altar index and grows altarInfos, so altarInfos[result] always exists
	/// afterwards.
	/// </summary>
	public int GetNextAltarID()
	{
		int result = _CurrentAltarId;
		_CurrentAltarId++;
		if (altarInfos.Count <= result)
		{
			altarInfos.Add(new AltarInfo());
		}
		return result;
	}
}

/// <summary>
/// Per-altar state indexed by the IDs from GetNextAltarID: reroll status, original button count,
/// offered items and the IDs of items bought.
/// </summary>
[System.Serializable]
public class AltarInfo
{
	public bool wasRerolled = false;
	public int originalButtonQty = 0;
	public List<SacrificialItem> sacrificialItems = new List<SacrificialItem>();
	public List<ShopItem> shopItems = new List<ShopItem>();
	public List<int> itemIDBought = new List<int>();
}
