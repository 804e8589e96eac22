/*
 * Runs one dungeon room from setup to completion and keeps its loot in step with its
 * scr_RoomConfig. Setup copies the config, OnEnable builds the scenery and dims lights at once for
 * combat rooms already visited, and InitManager attaches an enemy manager for combat rooms or a
 * special-room manager otherwise. When the enemy manager finishes loading it calls
 * StartSecretRoomChallenge, and the challenge or modifier is started on the player's arrival and
 * then ticked from Update. ActivateEndButton marks the room finished, shows the exit UI and fades
 * the lights. ProcessLootDynamic and ProcessLootOnRoomEnd write the loot and chests left in the
 * room back into the config, and SpawnRoomSavedLoot respawns them from Start while mustSpawnLoot
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Balance;
using UnityEngine;

public class scr_Room : scr_WorldObject
{
	#region members


	/// <summary>
	/// Instantiated again on every enable by CreateRoomStaticMesh, parented under sceneryRoot and
	/// destroyed with it in OnDisable.
	/// </summary>
	public List<ToLoad> _SceneryToLoads = new List<ToLoad>();
	/// <summary>
	/// Faded by DimLight, except when levelIndex is 6, where the camera's special light intensity
	/// is driven instead.
	/// </summary>
	public List<Light> lights = new List<Light>();

	public LoF.roomTypeEnum roomType = LoF.roomTypeEnum.UNUSED;

	// Indexes
	public int myRoomIndex;
	/// <summary>
	/// Created in StartSecretRoomChallenge and ticked in Update until its ended flag turns true.
	/// </summary>
	public scr_Challenge roomChallenge;
	/// <summary>
	/// Ticked only while the end button is inactive; ended and set to null in OnDisable.
	/// </summary>
	public scr_Modificator roomModificator;
	public GameObject sceneryRoot;

	/// <summary>
	/// Cached result of the first weather roll; see HaveWeather.
	/// </summary>
	private bool _HaveWeather;
	private bool _WeatherConfigured;
	/// <summary>
	/// Set only through UnactivateEndbutton(true) and cleared only in OnEnable, so it blocks
	/// ActivateEndButton until the room is enabled again.
	/// </summary>
	private bool _CannotActivateEndButton;
	/// <summary>
	/// Keeps a second DimLight coroutine from starting; reset in OnEnable.
	/// </summary>
	private bool _LightDimming;
	private bool _TutoFlagThatShouldntBeHere;
	/// <summary>
	/// Set by StartTimer when the avatar arrives, and read when ActivateEndButton records the
	/// completion time.
	/// </summary>
	private float _StartTime;

	#endregion

	public scr_RoomConfig	myConfig				{ get; set; }
	public string			nmeConfig				{ get; set; }
	public string			roomTemplate			{ get; set; }
	public bool				containShop				{ get; set; }
	public bool				containBossRune			{ get; set; }
	public bool				locked					{ get; set; }
	public bool				endButtonActivated		{ get; set; }
	public bool				IsTriggeringCinematicCylinder { get; set; }

	public scr_EnemyManager nmeManager { get; set; }
	public scr_TreasureRoom_Manager treasureRoomManager { get; set; }
	public scr_UpgradeAltar_Manager upgradeAltarManager { get; set; }
	public scr_SpecialRoom_Manager specialRoomManager { get; set; }


	#region config


	/// <summary>
	/// Set all of my values to those of the config
	/// </summary>
	/// <param name="config"></param>
	public void			Setup( scr_RoomConfig config )
	{
		this.myConfig = config;
		this.myRoomIndex = this.myConfig.roomID;
		this.roomType = this.myConfig.roomType;
		this.containShop = this.myConfig.containShop;
		this.containBossRune = this.myConfig.containBossRune;
		
		// The lock state comes from the config's faceDown flag, not from its locked field.
		this.locked = this.myConfig.faceDown;
		
		this.nmeConfig = this.myConfig.nmeConfig;
		this.roomTemplate = myConfig.roomTemplateIndex;
	}

	#endregion

	/// <summary>
	/// Start runs once, after the first enable. SpawnRoomSavedLoot clears mustSpawnLoot, so the
	/// saved loot is respawned only once per flag.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		endButtonActivated = false;

		if (myConfig.mustSpawnLoot)
		{
 			SpawnRoomSavedLoot();
		}
	}

	/// <summary>
	/// With wait, the fade starts after one second and t climbs 3 per second from 0, so it lasts
	/// about a third of a second. Without wait, t starts at 0.99, so at 60 fps the first step gives
	/// 0.99 + 0.05 = 1.04 and the lights reach lightLevel in one frame.
	/// </summary>
	private IEnumerator DimLight(float lightLevel, bool wait)
	{
		if (_LightDimming)
		{
			yield break;
		}

		_LightDimming = true;

		if (wait)
		{
			yield return new WaitForSeconds(1);
		}

		// The starting intensities are captured once, so each light lerps from its own value
		// rather than from the one it had on the previous frame.
		float[] initialIntensity = new float[lights.Count];
		for (int i = 0; i < lights.Count; i++)
		{
			initialIntensity[i] = lights[i].intensity;
		}

		float t = wait ? 0 : 0.99f;
		while (t <= 1.0f)
		{
			t += Time.deltaTime * 3.0f;

			if (scr_GameManager.levelIndex != 6)
			{
				for (int i = 0; i < lights.Count; i++)
				{
					lights[i].intensity = Mathf.Lerp(initialIntensity[i], lightLevel, t);
				}
			}
			else
			{
				// This branch lerps from 1, not from a captured value.
				scr_GOList.Instance.GetCameraScript().SetSpecialLightIntensity(Mathf.Lerp(1, lightLevel, t));
			}

			yield return null;
		}

		if (scr_GameManager.levelIndex == 6)
		{
			// When levelIndex is 6, the target is reapplied every frame for as long as the
			// coroutine runs, and _LightDimming stays true until the next OnEnable.
			while (true)
			{
				scr_GOList.Instance.GetCameraScript().SetSpecialLightIntensity(lightLevel);

				yield return null;
			}
		}
	}

	/// <summary>
	/// The checks run in a fixed order: a sticky block first, then the tutorial gates, then the
	/// already-active check. Because of this, the tutorial panel can show even when the room has
	/// already ended.
	/// </summary>
	public void			ActivateEndButton()
	{
		if (_CannotActivateEndButton)
		{
			return;
		}

		if (scr_GameManager.Instance.inTutorial == LoF.InTutorialEnum.CardsTutorial)
		{
			// In the cards tutorial a room that had a boss never activates the end button. It only
			// shows the TutoMission panel, and only once.
			if (myConfig.HadBoss)
			{
				if (!_TutoFlagThatShouldntBeHere)
				{
					_TutoFlagThatShouldntBeHere = true;
					scr_PanelManager.Instance.AddPanel("TutoMission", true);
				}
				return;
			}
			else if (myConfig.roomID == 5 && !scr_TutorialManager.Instance.TriedNewGlyph)
			{
				return; // Haven't tried glyph yet
			}
		}

		if (endButtonActivated)
		{
			return;
		}

		// The challenge and the modifier are told the room ended before endButtonActivated is set.
		// Update stops ticking the modifier once that flag is set.
		if (roomChallenge != null)
		{
			roomChallenge.EndRoom();	
		}

		if (roomModificator != null)
		{
			roomModificator.EndCombat();
		}

		endButtonActivated = true;

		scr_GOList.Instance.GetCurrentAvatarScript().teleportParameters.canShowHandFX = true;
		scr_PanelManager.Instance.UnhideExitUI(false);

		if (roomChallenge == null)
		{
			// Only rooms without a challenge record this time, as whole seconds since arrival. For
			// example, arriving at 12.3 s and finishing at 57.0 s gives 44.7, which rounds to 45.
			scr_StatsManager.Instance.SetStat("CombatRoomCompletionTime", Mathf.RoundToInt(Time.time - _StartTime), StatOverride.Min);
		}

		if (!myConfig.containBossRune && myConfig.roomType == LoF.roomTypeEnum.Combat)
		{
			// The table is indexed with levelIndex - 1, so levelIndex is treated as 1-based.
			// Boss-rune rooms and non-combat rooms keep their lights.
			StartCoroutine(DimLight(scr_MiscellaneousManager.Instance.completedRoomLightIntensity[scr_GameManager.levelIndex - 1], true));
		}
	}

	/// <summary>
	/// The |= means passing true blocks the end button until the next OnEnable; passing false never
	/// lifts an existing block.
	/// </summary>
	public void			UnactivateEndbutton(bool untilNextEntering = false)
	{
		_CannotActivateEndButton |= untilNextEntering;
		if (!endButtonActivated)
		{
			return;
		}

		endButtonActivated = false;
		scr_GOList.Instance.GetCurrentAvatarScript().teleportParameters.canShowHandFX = false;
		scr_PanelManager.Instance.HideExitUI(false);
	}

	protected override void Update()
	{
		base.Update();

		// ended is checked again right after the update, so ForceEndRoom runs only in the frame
		// the challenge ends, and the challenge is not ticked after that.
		if (roomChallenge != null && !roomChallenge.ended)
		{
			roomChallenge.Update();
			if (roomChallenge.ended)
			{
				ForceEndRoom();
			}
		}

		if (roomModificator != null && !endButtonActivated)
		{
			roomModificator.Update();
		}
	}

	/// <summary>
	/// With an enemy manager, the room is ended through ForceEnd; otherwise the end button is
	/// activated directly. In both cases the loot left in the room is recorded and the game state
	/// is saved afterwards.
	/// </summary>
	public void			ForceEndRoom()
	{
		if (nmeManager)
		{
			nmeManager.ForceEnd();
		}
		else
		{
			ActivateEndButton();
		}

		ProcessLootDynamic();
		scr_SaveManager.instance.SaveCurrentState();
		scr_OffScreen_Indicator_Manager.Instance.ShowAll();
	}

	/// <summary>
	/// Clears the per-entry flags so that a blocked or already-ended state from an earlier visit
	/// does not carry over.
	/// </summary>
	private void OnEnable()
	{
		_CannotActivateEndButton = false;
		endButtonActivated = false;
		_LightDimming = false;
		scr_InGamePauseButton.canPause = true;

		// myConfig is checked for null because Unity can call OnEnable when the component is
		// added, before Setup has run.
		if (myConfig != null && myConfig.visited && !myConfig.containBossRune && myConfig.roomType == LoF.roomTypeEnum.Combat)
		{
			StartCoroutine(DimLight(scr_MiscellaneousManager.Instance.completedRoomLightIntensity[scr_GameManager.levelIndex - 1], false));
		}
		if (myConfig != null)
		{
			if (myConfig.roomTypeIsOverriden)
			{
				scr_FloatingTextManager.instance.DisplayStaticText("Override First Room : " + myConfig.roomTemplateIndex);
			}

			CreateRoomStaticMesh();
		}
	}

	/// <summary>
	/// Builds a fresh sceneryRoot at the world origin under this room. With the IceFloor modifier,
	/// the first wrp_Decal found among the scenery pieces is hidden, and only that one across all
	/// pieces.
	/// </summary>
	private void CreateRoomStaticMesh()
	{
		sceneryRoot = new GameObject("sceneryRoot");
		sceneryRoot.transform.position = Vector3.zero;
		sceneryRoot.transform.parent = this.transform;

		bool firstDecalRemoved = false;
		bool isIceMod = myConfig.containModifier && myConfig.modifierType == LoF.modifierTypeEnum.IceFloor;

		for (int i = 0; i < _SceneryToLoads.Count; i++)
		{
			GameObject t = _SceneryToLoads[i].Instantiate();
			t.transform.parent = this.sceneryRoot.transform;
			t.name = "mdl_Scenery_" + i;

			if (isIceMod && !firstDecalRemoved)
			{
				wrp_Decal decal = t.GetComponentInChildren<wrp_Decal>();
				if (decal)
				{
					decal.gameObject.SetActive(false);
					firstDecalRemoved = true;
				}
			}
		}
	}

	/// <summary>
	/// Ends the modifier and destroys the scenery, so the next enable rebuilds both from the
	/// config.
	/// </summary>
	private void OnDisable()
	{
		UIPanel aggroPanel = scr_PanelManager.Instance.GetPanel("Level");
		if (aggroPanel)
		{
			aggroPanel.GetComponent<scr_AggroPanel>().HideAggroInfo();
		}

		if (roomModificator != null)
		{
			roomModificator.End();
			roomModificator = null;
		}

		Destroy(sceneryRoot);
	}

	/// <summary>
	/// Subscribed to the enemy manager's InitCompleted in InitManager. It does nothing while a
	/// tutorial runs (any state but NotInTutorial) or when the room was already visited. A challenge takes
	/// precedence over a modifier. A modifier gets PreInit right away, while Init for either waits
	/// for the player's arrival.
	/// </summary>
	public void		StartSecretRoomChallenge()
	{
		if (scr_GameManager.Instance.inTutorial != LoF.InTutorialEnum.NotInTutorial)
		{
			return;
		}

		if (myConfig.visited)
		{
			return;
		}

		if (myConfig.containChallenge)
		{
			switch (myConfig.challengeType)
			{
				case LoF.challengeTypeEnum.NoDamage:			roomChallenge = new scr_ChallengeNoDamage();					break;
				case LoF.challengeTypeEnum.NoShadowWalk:		roomChallenge = new scr_ChallengeNoShadowWalk();				break;
				case LoF.challengeTypeEnum.Timed:				roomChallenge = new scr_ChallengeTimer();						break;
				case LoF.challengeTypeEnum.ManaGenerator:		roomChallenge = new scr_ChallengeGenerateMana();				break;
				case LoF.challengeTypeEnum.Hitman:				roomChallenge = new scr_ChallengeHitman();						break;
			}
		}
		else if (myConfig.containModifier)
		{
			switch(myConfig.modifierType)
			{
				case LoF.modifierTypeEnum.GoldMonster:			roomModificator = new scr_ModificatorGolden();					break;
				case LoF.modifierTypeEnum.HeavenOrHell:			roomModificator = new scr_ModificatorHeavenOrHell();			break;
				case LoF.modifierTypeEnum.IceFloor:				roomModificator = new scr_ModificationIcyFloor();				break;
				case LoF.modifierTypeEnum.InfiniteCharge:		roomModificator = new scr_ModificatorInfiniteCharge();			break;
				case LoF.modifierTypeEnum.NoCharge:				roomModificator = new scr_ModificatorNoCharge();				break;
				case LoF.modifierTypeEnum.GlitchedGlyph:		roomModificator = new scr_ModificatorGlitchedGlyph();			break;
				case LoF.modifierTypeEnum.HellOrHell:			roomModificator = new scr_ModificatorHellOrHell();				break;
				case LoF.modifierTypeEnum.NoUI:					roomModificator = new scr_ModificatorNoUI();					break;
				case LoF.modifierTypeEnum.ResourceSteal:		roomModificator = new scr_ModificatorResourceSteal();			break;
				case LoF.modifierTypeEnum.VoidRoom:				roomModificator = new scr_ModificatorVoidRoom();				break;
				case LoF.modifierTypeEnum.Wind:					roomModificator = new scr_ModificatorWind();					break;
				case LoF.modifierTypeEnum.Chtulhu:				roomModificator = new scr_ModificatorChtulhu();					break;
			}

			if (roomModificator != null)
			{
				roomModificator.PreInit(this);
			}
		}

		if (myConfig.containChallenge || myConfig.containModifier)
		{
			// ShowSecretRoomPanel unsubscribes itself, so it runs on one arrival only. A challenge
			// type with no matching case leaves both fields null, and InitChallenge then logs an
			// error.
			scr_GOList.Instance.GetCurrentAvatarScript().onRoomArrival += ShowSecretRoomPanel;
		}
	}

	/// <summary>
	/// Removes itself from onRoomArrival, so only the first arrival after InitManager sets the
	/// start time.
	/// </summary>
	private void StartTimer()
	{
		scr_GOList.Instance.GetCurrentAvatarScript().onRoomArrival -= StartTimer;
		_StartTime = Time.time;
	}

	private void ShowSecretRoomPanel()
	{
		scr_GOList.Instance.GetCurrentAvatarScript().onRoomArrival -= ShowSecretRoomPanel;
		StartCoroutine(InitChallenge());
	}

	private IEnumerator InitChallenge()
	{
		// wait yield
		yield return null;

		if (roomChallenge != null)
		{
			roomChallenge.Init(this);
		}
		else if (roomModificator != null)
		{
			roomModificator.Init(this);
		}
		else
		{
			Debug.LogError("No Challenge to start, but it should!");
		}
	}

	/// <summary>
	/// Only combat rooms roll, and the roll happens at most once. For example, with defaultChance
	/// 0.3 and Random.value 0.25 the room has weather on every later call. A non-combat room is
	/// marked configured on its first call and returns false from then on.
	/// </summary>
	public bool HaveWeather(float defaultChance)
	{
		if (!_WeatherConfigured && myConfig.roomType == LoF.roomTypeEnum.Combat)
		{
			_HaveWeather = Random.value < defaultChance;
		}

		_WeatherConfigured = true;
		return _HaveWeather;
	}

	/// <summary>
	/// A Baby special room counts as combat even when it is not a combat room. A room whose
	/// cinematic cylinder is triggering does not count.
	/// </summary>
	public bool IsInCombat()
	{
		return ( myConfig.roomType == LoF.roomTypeEnum.Combat || myConfig.special == LoF.specialRoom.Baby ) && !endButtonActivated && !IsTriggeringCinematicCylinder;
	}

	/// <summary>
	/// Rebuilds the config's contents from the loot and chests currently under this room, including
	/// chests already opened. Mana and life essence are never recorded. A loot item adds an entry
	/// to containedLoots only when its save flag is set, but its objectName sets the matching
	/// contain flag either way.
	/// </summary>
	public void ProcessLootDynamic()
	{
		myConfig.ResetContainData();
		scr_Loot[] lootList = GetComponentsInChildren<scr_Loot>();
		scr_Loot_Chest[] chestList = GetComponentsInChildren<scr_Loot_Chest>();

		for (int i = 0; i < chestList.Length; i++)
		{
			myConfig.containedChests.Add(new Chest()
			{
				type = chestList[i].chestType,
				locked = chestList[i].locked
			});
		}

		myConfig.containChest = chestList.Length > 0;

		for (int i = 0; i < lootList.Length; i++)
		{
			if (lootList[i] as scr_Loot_Mana)
			{
				continue;
			}

			if (lootList[i] as scr_Loot_LifeEssence)
			{
				continue;
			}

			if (lootList[i].save)
			{
				myConfig.containedLoots.Add(new Loot()
				{
					type = lootList[i].lootType,
					value = lootList[i].Amount
				});
			}

			switch (lootList[i].objectName)
			{
				case "lootKey": 
					myConfig.containKey = true; 
					break;

				case "lootGlyphKey": 
					myConfig.containGlyphKeyLoot = true; 
					break;

				case "lootHealth": 
					myConfig.containHealth = true; 
					break;

				case "lootMaxHealth":
					myConfig.containMaxHealth = true;
					break;

				case "lootPower": 
					myConfig.containPower = true; 
					break;

				case "lootRelic": 
					myConfig.containGlyph = true; 
					break;

				case "lootBossRune":
					myConfig.containBossRune = true; 
					break;
				case "lootSkillUpgrade":
					myConfig.containUpgrade = true;
					break;

				case "lootBigKarma":
				case "lootKarma": 
					myConfig.containKarma = true; break;

				case "lootAdditionalRelicCharge":
					myConfig.containMaxGlyph = true;
					break;

				case "lootAdditionalMobilityCharge": myConfig.containMaxMobility = true; break;
				case "lootBossRuneRevealer": myConfig.containBossReveal = true; break;
				case "lootCompass": myConfig.containCompass = true; break;
				case "lootBypassCard" : myConfig.containBypass = true; break;
				case "lootExtraCard" : myConfig.containExtraCard = true; break;
			}
		}
	}

	/// <summary>
	/// Records the room as it is left. Clearing containChallenge makes the config report
	/// wasChallenge, and containBossRune keeps HadBoss while the room's own flag is cleared.
	/// Without a spawn point the method returns right after the reset, so the config ends up empty.
	/// </summary>
	public void ProcessLootOnRoomEnd()
	{
		myConfig.ResetContainData();
		myConfig.containChallenge = false;
		myConfig.containModifier = false;
		myConfig.containBossRune = myConfig.HadBoss;
		containBossRune = false;
		wrp_SpawnPoint spawnPoint = GetComponentInChildren<wrp_SpawnPoint>();
		if (!spawnPoint)
		{
			return;
		}

		Vector3 spawnPointPos = spawnPoint.transform.position;
		scr_Loot[] lootList = GetComponentsInChildren<scr_Loot>();
		List<scr_Loot_Chest> chests = new List<scr_Loot_Chest>();
		foreach (scr_Loot_Chest chest in GetComponentsInChildren<scr_Loot_Chest>())
		{
			if (!chest.opened)
			{
				chests.Add(chest);
			}
		}

		int totalMana = 0;
		
		// Each failed spot rotates the offset 38 degrees around Y at a fixed 4.5 radius. The
		// offset carries over between items, so the second item starts from the next slot on the
		// circle.
		Quaternion angle = Quaternion.Euler(0, 38.0f, 0); // surface de spawn
		Vector3 lootSpawnOffsetFromSpawnPoint = new Vector3(4.5f, 0, 0);
		// The raycast also hits obstacles, but only a collider tagged ground counts as a valid
		// spot.
		int layers = 1 << LoF.Layer.Ground;
		layers += 1 << LoF.Layer.Obstacle;

		for (int i = 0; i < lootList.Length; i++)
		{
			// Mana is added up and its objects are returned to the pool, then granted in one
			// resource change after the loop.
			if (lootList[i] as scr_Loot_Mana)
			{
				totalMana += lootList[i].Amount;
				scr_Pooler.instance.ReturnGenericToPool(lootList[i].gameObject, false);
				continue;
			}

			if (lootList[i] as scr_Loot_LifeEssence)
			{
				(lootList[i] as scr_Loot_LifeEssence).Disappear();
				continue;
			}

			if (lootList[i].save)
			{
				myConfig.containedLoots.Add(new Loot()
				{
					type = lootList[i].lootType,
					value = lootList[i].Amount
				});
			}

			switch (lootList[i].objectName)
			{
				case "lootKey": 
					myConfig.containKey = true; 
					break;

				case "lootGlyphKey": 
					myConfig.containGlyphKeyLoot = true; 
					break;

				case "lootHealth": 
					myConfig.containHealth = true; 
					break;

				case "lootMaxHealth":
					myConfig.containMaxHealth = true;
					break;

				case "lootPower": 
					myConfig.containPower = true; 
					break;

				case "lootRelic": 
					myConfig.containGlyph = true; 
					break;

				case "lootBossRune":
					myConfig.containBossRune = true; 
					break;
				case "lootSkillUpgrade":
					myConfig.containUpgrade = true;
					break;

				case "lootBigKarma":
				case "lootKarma": 
					myConfig.containKarma = true; break;

				case "lootAdditionalRelicCharge":
					myConfig.containMaxGlyph = true;
					break;

				case "lootAdditionalMobilityCharge": myConfig.containMaxMobility = true; break;
				case "lootBossRuneRevealer": myConfig.containBossReveal = true; break;
				case "lootCompass": myConfig.containCompass = true; break;
				case "lootBypassCard" : myConfig.containBypass = true; break;
				case "lootExtraCard" : myConfig.containExtraCard = true; break;
			}

			// Spawn the loot apart on s spiral
			if (myConfig.roomType == LoF.roomTypeEnum.Combat)
			{
				bool validSpawn;

				// This search has no attempt limit and runs until a spot passes the raycast.
				do
				{
					lootList[i].transform.position = spawnPointPos + lootSpawnOffsetFromSpawnPoint;
					lootSpawnOffsetFromSpawnPoint = angle * lootSpawnOffsetFromSpawnPoint;

					RaycastHit hit;
					// The ray starts 10 units above the candidate spot and reaches 15 units down,
					// so ground up to 5 units below the spot is still found.
					validSpawn = Physics.Raycast(lootList[i].transform.position + Vector3.up * 10f, Vector3.down, out hit, 15f, layers) && hit.collider.tag == "ground";
				}
				while (!validSpawn);
			}
		}

		if (totalMana > 0)
		{
			scr_ResourceManager.Instance.SetResourceChanges(LoF.resourceType.Mana, totalMana, Vector2.zero, false);
		}

		// Unlike ProcessLootDynamic, only chests that are still unopened are recorded.
		myConfig.containChest = chests.Count > 0;
		for (int i = 0; i < chests.Count; i++)
		{
			myConfig.containedChests.Add(new Chest()
			{
				type = chests[i].chestType,
				locked = chests[i].locked,
			});
		}
	}

	/// <summary>
	/// Clears mustSpawnLoot before anything else, so the respawn never repeats. currentActiveRoom
	/// points at this room while spawning and is restored at the end.
	/// </summary>
	public void SpawnRoomSavedLoot()
	{
		myConfig.mustSpawnLoot = false;

		if (myConfig.containedChests.Count == 0 && myConfig.containedLoots.Count == 0)
		{
			return;
		}

		scr_Room currentOriginal = scr_GOList.Instance.currentActiveRoom;
		scr_GOList.Instance.currentActiveRoom = this;

		Vector3 spawnPointPos;
		bool isUtility = false;
		// Special Room's Keep chest
		wrp_UtilitiesSpawner_2 utilitySpawner = GetComponentInChildren<wrp_UtilitiesSpawner_2>();
		if (utilitySpawner)
		{
			isUtility = true;
			spawnPointPos = utilitySpawner.transform.position;
		}
		else
		{
			// Combat room's spawnpoint
			wrp_SpawnPoint spawnPoint = GetComponentInChildren<wrp_SpawnPoint>();
			spawnPointPos = spawnPoint.transform.position;
		}

		Quaternion angle = Quaternion.Euler(0, 38.0f, 0); // surface de spawn
		Vector3 lootSpawnOffsetFromSpawnPoint = new Vector3(4.5f, 0, 0);
		int layers = 1 << LoF.Layer.Ground;
		layers += 1 << LoF.Layer.Obstacle;

		// A budget of 50 attempts is shared across all chests and loot, and each attempt widens
		// the spiral by 4 percent. Once the budget runs out, even when the last attempt succeeded,
		// the item goes to the spawn point itself.
		int countDown = isUtility ? 0 : 50;

		for (int i = 0; i < myConfig.containedChests.Count; i++)
		{
			Chest c = myConfig.containedChests[i];
			Vector3 spawnPosition = spawnPointPos;

			bool validSpawn = false;
			while (!validSpawn && countDown > 0)
			{
				countDown--;

				// Spawn the chest apart on s spiral
				spawnPosition = spawnPointPos + lootSpawnOffsetFromSpawnPoint;
				RaycastHit hit;
				validSpawn = Physics.Raycast(spawnPosition + Vector3.up * 10f, Vector3.down, out hit, 15f, layers) && hit.collider.tag == "ground";

				lootSpawnOffsetFromSpawnPoint = angle * lootSpawnOffsetFromSpawnPoint * 1.04F;
			}

			if ( countDown <= 0 )
				spawnPosition = spawnPointPos;

			GameObject lootObject = scr_LootManager.instance.SpawnChest( c.type, spawnPosition, !c.locked, c.locked );
			// Only the first chest gets the glyph key, and only when the config's containGlyphKey
			// is set.
			if (i == 0 && myConfig.containGlyphKey)
			{
				lootObject.GetComponent<scr_Loot_Chest>().AddLoot(LoF.lootType.GlyphKey);
			}
		}

		// With a utility spawner, chests never search because countDown is 0. Loot gets one
		// attempt, which leaves countDown at 0, so the check below puts every loot item at the
		// spawner position.
		if (isUtility)
		{
			countDown = 1;
		}

		foreach(Loot l in myConfig.containedLoots)
		{
			Vector3 spawnPosition = spawnPointPos;

			bool validSpawn = false;
			while (!validSpawn && countDown > 0)
			{
				countDown--;

				// Spawn the loot apart on s spiral
				spawnPosition = spawnPointPos + lootSpawnOffsetFromSpawnPoint;
				RaycastHit hit;
				validSpawn = Physics.Raycast(spawnPosition + Vector3.up * 10f, Vector3.down, out hit, 15f, layers) && hit.collider.tag == "ground";

				lootSpawnOffsetFromSpawnPoint = angle * lootSpawnOffsetFromSpawnPoint * 1.04F;
			}

			if (countDown <= 0)
				spawnPosition = spawnPointPos;

			// Pour la touche normal, on autorise obligatoirement le save
			scr_LootManager.instance.SpawnLoot(l.type, spawnPosition, l.value, 15, false, true);
		}

		scr_GOList.Instance.currentActiveRoom = currentOriginal;
	}

	#region room versions

	/// <summary>
	/// Spawns the room's own loot on the first visit only and marks the room visited.
	/// </summary>
	internal void SpawnRoomLoot()
	{
		if (!myConfig.visited)
		{
			scr_LootManager.instance.SpawnRoomLoot(this);
			myConfig.visited = true;
		}
	}

	#endregion

	/// <summary>
	/// For combat rooms, each call subscribes StartTimer and StartSecretRoomChallenge again, while
	/// the enemy manager is added only once. A special room that already has a manager activates
	/// its end button by name after 1.5 seconds; otherwise a manager is added and loaded.
	/// </summary>
	public void InitManager()
	{
		scr_LootManager.instance.InitRoom(this);

		if (roomType == LoF.roomTypeEnum.Combat)
		{
			scr_GOList.Instance.GetCurrentAvatarScript().onRoomArrival += StartTimer;
			scr_OffScreen_Indicator_Manager.Instance.gameObject.SetActive(true);

			if (!nmeManager)
			{
				nmeManager = gameObject.AddComponent<scr_EnemyManager>();
			}

			nmeManager.InitCompleted += StartSecretRoomChallenge;
			nmeManager.LoadData(this);
		}
		else
		{
			if (specialRoomManager)
			{
				Invoke("ActivateEndButton", 1.5f);
			}
			else
			{
				specialRoomManager = gameObject.AddComponent<scr_SpecialRoom_Manager>();
				specialRoomManager.LoadData(this);
			}
		}
	}
}
