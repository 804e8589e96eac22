/*
 * Plays the cards tutorial stage by stage. Each test enters from the lobby with an optional
 * saved-progress object, then clicks cards and buttons and steps frames through rooms, exits,
 * failsafes and the return to the lobby. StartStage sets _Manager and _Table, which the helpers
 * use, and every test calls it first. Clicks go straight to UICamera.Notify, so no input or
 * raycast is involved, and no frame passes during a click.
 */
using System.Linq;
using Boomlagoon.JSON;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class CardsTutorialTests
{
	scr_TutorialManager _Manager;
	scr_CardTableForTuto _Table;

	void StartStage(JSONObject saved)
	{
		_Manager = GameHost.StartCardsTutorial(saved);
		Engine.Step(300);
		_Table = scr_PanelManager.Instance.Get3DKit("TowerTutorial").GetComponent<scr_CardTableForTuto>();
	}

	/// <summary>
	/// Each room number becomes a "TutoRoom_&lt;n&gt;" key set to true, the key form later read
	/// back from CardTutorial_CompletedRooms.
	/// </summary>
	static JSONObject Saved(params int[] rooms)
	{
		JSONObject json = new JSONObject();
		foreach (int room in rooms)
			json.Add("TutoRoom_" + room, true);
		return json;
	}

	int[] Dealt()
	{
		return Enumerable.Range(0, _Table.cards.Count).Where(i => _Table.cards[i].gameObject.activeSelf).ToArray();
	}

	static UIPanel Panel(string name)
	{
		return scr_PanelManager.Instance.GetPanel(name);
	}

	static void Click(GameObject button)
	{
		UICamera.Notify(button, "OnClick", null);
	}

	// A card clicked, its room cleared (the first room's pause continued), its exit clicked.
	void PlayRoom(int card)
	{
		Click(_Table.cards[card].gameObject);
		// After 160 frames, the first room's explanation, if it is showing, is continued; a later
		// test shows that this also brings timeScale back from 0 to 1.
		Engine.Step(160);
		UIPanel firstRoom = Panel("CardsTuto_FirstRoom");
		if (firstRoom && firstRoom.transform.Find("explanation").gameObject.activeSelf)
			Click(firstRoom.transform.Find("explanation/continueButton").gameObject);
		ClearAndExit();
		// 265 frames cover the return to the table and the next deal.
		Engine.Step(265);
	}

	static void ClearAndExit()
	{
		// Every enemy takes a 1000-damage hit. The loop walks a copy of nmes, so it does not
		// depend on the list staying unchanged while enemies die.
		foreach (scr_NmeMain nme in scr_GOList.Instance.nmes.ToArray())
			nme.ReceiveHit(new HitData(false, 1000, false, false, false, Vector3.zero, null, "test"));
		Engine.Step(100);
		Click(Panel("ExitUI").transform.Find("exitButton").gameObject);
		Engine.Step(35);
	}

	[Fact]
	public void LobbyEntersTheTutorialTableAndDealsTheFirstCard()
	{
		StartStage(null);
		Assert.False(scr_PanelManager.Instance.IsBlackScreenOn);
		Assert.Equal(levelStateEnum.CardTable, scr_GameManager.Instance.currentGameState.currentLevelState);
		Assert.Same(_Table, scr_ResourceManager.Instance.currentLevel.cardTable);
		Assert.Equal(12, _Table.cards.Count);
		Assert.Equal(_Table.cards.Select(c => c.config), scr_GOList.Instance.rooms.Select(r => r.myConfig));
		Assert.Equal("Shop", scr_GOList.Instance.rooms[5].roomTemplate);
		Assert.Equal("config_1_Tuto_1", scr_GOList.Instance.rooms[0].nmeConfig);
		Assert.Equal(new[] { 0 }, Dealt());
		Assert.Null(Panel("StartTutoLoading"));
		Assert.False(_Table.cards[0].config.faceDown);
		Assert.True(_Table.cards[4].config.locked && _Table.cards[6].config.containUpgrade);
		Assert.DoesNotContain(_Table.cards, c => c.config.containPower);
		Assert.Same(Panel("Tuto").transform, Panel("CardsTutorial_Step01").transform.parent);
		Assert.Equal(0, _Manager.currentTuto2Step);
		Assert.False(_Manager.cardTableShuffling);
		Assert.False(scr_GOList.Instance.avatar.mobility.dmgThrough.IsActive);
		Assert.False(_Manager.TriedNewGlyph);
		Engine.PressAction("Glyph");
		Engine.Step();
		Assert.True(_Manager.TriedNewGlyph);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void ACardsRoomPlayedToItsExitDealsTheNextCardsAndSavesProgress()
	{
		StartStage(null);
		scr_Room room = scr_GOList.Instance.rooms[0];
		// The room is entered at once: one frame later it is the active room, its wave is launched
		// and the avatar stands on its spawn point.
		Click(_Table.cards[0].gameObject);
		Engine.Step();
		Assert.Same(room, scr_GOList.Instance.currentActiveRoom);
		Assert.True(room.nmeManager.enemyWaveLaunched);
		Assert.Equal(room.GetComponentInChildren<wrp_SpawnPoint>().transform.position, scr_GOList.Instance.avatar.tr.position);
		Assert.Equal(levelStateEnum.UnderworldLevel, scr_GameManager.Instance.currentGameState.currentLevelState);
		Engine.Step(160);
		Assert.Equal(0f, Time.timeScale);
		Click(Panel("CardsTuto_FirstRoom").transform.Find("explanation/continueButton").gameObject);
		Assert.Equal(1f, Time.timeScale);

		ClearAndExit();
		// Only the table's first deal waits for the shuffle.
		Assert.True(_Table.cards[1].gameObject.activeSelf);
		Engine.Step(265);
		Assert.False(room.gameObject.activeSelf);
		Assert.False(Panel("ExitUI").gameObject.activeSelf);
		Assert.Equal(levelStateEnum.CardTable, scr_GameManager.Instance.currentGameState.currentLevelState);
		Assert.Equal(new[] { 0, 1, 2 }, Dealt());
		Assert.True(_Table.cards[0].greyMask.activeSelf);
		Assert.True(scr_SaveManager.instance.GetJson("CardTutorial_CompletedRooms").GetBoolean("TutoRoom_0"));
		Assert.NotNull(Panel("CardsTutorial_Step02"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void SavedProgressIsLoadedIntoTheRightStep()
	{
		// Rooms 0 and 1 plus the bought jump and the shop key put the manager at step 2, with
		// damage-through on and one key held.
		JSONObject saved = Saved(0, 1);
		saved.Add("JumpBought", true);
		saved.Add("AlreadyGotKeyFromShop", true);
		StartStage(saved);
		scr_Avatar avatar = scr_GOList.Instance.avatar;
		Assert.Equal(2, _Manager.currentTuto2Step);
		Assert.True(avatar.mobility.dmgThrough.IsActive);
		Assert.Equal(1, avatar.keys);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, Dealt());
		Assert.True(_Table.cards[0].greyMask.activeSelf && _Table.cards[1].greyMask.activeSelf && _Table.cards[2].greyMask.activeSelf);
		Assert.False(_Table.cards[1].config.enterable);
		Assert.NotNull(Panel("CardsTutorial_Step03"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void FinishingRoomOneGreysCardTwoAndDealsTheNextBatch()
	{
		StartStage(Saved(0));
		Assert.Equal(new[] { 0, 1, 2 }, Dealt());

		// Playing card 1 greys card 2 and saves TutoRoom_2, then deals up to card 7; card 3 is
		// face up and card 7 face down.
		PlayRoom(1);
		scr_Card card2 = _Table.cards[2];
		Assert.True(card2.greyMask.activeSelf && card2.config.visited && !card2.config.enterable);
		Assert.True(scr_SaveManager.instance.GetJson("CardTutorial_CompletedRooms").GetBoolean("TutoRoom_2"));
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, Dealt());
		Assert.False(_Table.cards[3].config.faceDown);
		Assert.True(_Table.cards[7].config.faceDown);
		scr_HudComponents hud = scr_PanelManager.Instance.GetPanelLevel().hudComponents;
		Assert.True(hud.resourcesPower[2].activeSelf && hud.resourcesKey[0].activeSelf);
		Assert.False(hud.resourcesPower[3].activeSelf);
		Assert.NotNull(Panel("CardsTutorial_Step03"));
		Assert.Equal(2, _Manager.currentTuto2Step);
		Assert.Contains("TutorialLastStep 6", scr_Analytic.Instance.events);
		Assert.True(_Manager.CanCountFalseClick());

		// Room 3 puts card 11, beyond the dealt cards, on the table.
		PlayRoom(3);
		Assert.True(_Table.cards[11].gameObject.activeSelf && _Table.cards[11].config.faceUp);

		// Room IDs to cards: 3 is card 2, 4 card 3, 9 card 7, 13 card 8.
		_Manager.SetRoomCompleted(7);
		_Manager.SetRoomCompleted(8);
		Assert.True(_Manager.GetCompletedStatus_CardsTutorialRoom(3));
		Assert.True(_Manager.GetCompletedStatus_CardsTutorialRoom(4));
		Assert.True(_Manager.GetCompletedStatus_CardsTutorialRoom(9));
		Assert.True(_Manager.GetCompletedStatus_CardsTutorialRoom(13));
		Assert.False(_Manager.GetCompletedStatus_CardsTutorialRoom(7));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void FailsafesPopAfterMisclicksAndForAShopVisitWithoutKey()
	{
		JSONObject saved = Saved(0, 1);
		saved.Add("WentInShop", true);
		StartStage(saved);
		Assert.Same(Panel("Tuto").transform, Panel("Tutorial_SummonKey").transform.parent);
		Assert.Contains("TutorialFailsafeTrigger CardTuto-KeyShop", scr_Analytic.Instance.events);

		// Card 0 is already done, so clicks on it are misclicks. Two are counted, the third comes
		// during a card translation and is not counted, so the fourth click, the third counted,
		// pops the failsafe.
		GameObject done = _Table.cards[0].gameObject;
		Click(done);
		Click(done);
		scr_PanelManager.Instance.onCardTranslation = true;
		Click(done);
		scr_PanelManager.Instance.onCardTranslation = false;
		Assert.Null(Panel("Tutorial_FailSafe_Misclick"));

		Click(done);
		Assert.Same(Panel("Tuto").transform, Panel("Tutorial_FailSafe_Misclick").transform.parent);
		Assert.Null(scr_GOList.Instance.currentActiveRoom);

		// Entering a room hides both failsafes.
		Click(_Table.cards[3].gameObject);
		Assert.False(Panel("Tutorial_FailSafe_Misclick").gameObject.activeSelf);
		Assert.False(Panel("Tutorial_SummonKey").gameObject.activeSelf);
		// Three more misclicks after the failsafes were hidden still leave a single misclick event
		// in the analytics.
		for (int i = 0; i < 3; i++)
			Click(done);
		Assert.Single(scr_Analytic.Instance.events, e => e == "TutorialFailsafeTrigger CardTuto-Misclick");
	}

	[Fact]
	public void JumpPriceLeavesManaForTheShopAndNeverGoesBelowZero()
	{
		StartStage(null);
		scr_ResourceManager resources = scr_ResourceManager.Instance;
		// After changes of +200, -130 and -30 mana, the price reads 50, 20 and 0, never going
		// negative.
		resources.SetResourceChanges(resourceType.Mana, 200, Vector2.zero, false);
		Assert.Equal(50, _Manager.GetJumpPrice());
		resources.SetResourceChanges(resourceType.Mana, -130, Vector2.zero, false);
		Assert.Equal(20, _Manager.GetJumpPrice());
		resources.SetResourceChanges(resourceType.Mana, -30, Vector2.zero, false);
		Assert.Equal(0, _Manager.GetJumpPrice());
	}

	[Fact]
	public void RoomSevenFindsTheRuneAndTheReturnButtonEndsTheTutorial()
	{
		StartStage(Saved(0, 1));
		scr_ResourceManager resources = scr_ResourceManager.Instance;
		GameObject returnButton = _Table.GetComponentInChildren<scr_Button_ReturnLobby>().button;
		PlayRoom(3);
		Assert.NotNull(Panel("LastHit_Tuto"));
		PlayRoom(6);
		Assert.True(_Table.cards[7].config.faceUp);
		Assert.False(returnButton.activeSelf);

		// Card 4: its lesson pauses until Continue; its exit waits for a glyph, tried after the kills.
		Click(_Table.cards[4].gameObject);
		// Five frames into card 4, the lesson has stopped time.
		Engine.Step(5);
		Assert.Equal(0f, Time.timeScale);
		Click(Panel("CardsTuto_BossRoom").transform.Find("explanation/continueButton").gameObject);
		Assert.Equal(1f, Time.timeScale);
		foreach (scr_NmeMain nme in scr_GOList.Instance.nmes.ToArray())
			nme.ReceiveHit(new HitData(false, 1000, false, false, false, Vector3.zero, null, "test"));
		Engine.Step(100);
		// With the enemies dead, the exit stays hidden until a glyph is used and a frame passes.
		Assert.False(Panel("ExitUI").gameObject.activeSelf);
		Engine.PressAction("Glyph");
		Engine.Step();
		Click(Panel("ExitUI").transform.Find("exitButton").gameObject);
		Engine.Step(300);
		Assert.True(_Table.cards[9].gameObject.activeSelf);

		PlayRoom(7);
		// Room 7 finds the boss rune and shows the return button. Clicking it returns to the lobby
		// within a frame, with mana, keys and power at 100, 2 and 3; the tutorial's panels and
		// managers are gone, the completion stat and save flags are set, and the level takes the
		// data manager's table population.
		Assert.Equal(1, scr_GameManager.bossRuneFound);
		Assert.True(returnButton.activeSelf);
		Click(returnButton);
		Engine.Step();
		Assert.Equal(levelStateEnum.Lobby, scr_GameManager.Instance.currentGameState.currentLevelState);
		Assert.Equal(new[] { 100, 2, 3 }, new[] { resourceType.Mana, resourceType.Key, resourceType.Power }.Select(resources.GetResource));
		Assert.True(scr_PanelManager.Instance.GetPanelLevel().hudComponents.talentMenButton.activeSelf);
		Assert.False(_Table.gameObject.activeSelf);
		Assert.Equal(InTutorialEnum.NotInTutorial, scr_GameManager.Instance.inTutorial);
		Assert.Null(Panel("Tuto"));
		Assert.Null(Panel("CardsTuto_BossRoom"));
		Assert.Null(Panel("LastHit_Tuto"));
		Assert.False(scr_LastHit_Tutorial_Manager.Instance);
		Assert.Null(scr_TutorialManager.Instance);
		// _Manager is still referenced, so this checks Object's conversion to bool, not null.
		Assert.False(_Manager);
		Assert.Equal(1, scr_StatsManager.Instance.GetStat("TutorialCompleted", achievementPeriod.Global, CharacterEnum.All));
		Assert.True(scr_SaveManager.instance.GetBool("CardsTutorialCompleted", false) && scr_SaveManager.instance.GetBool("DifficultyUnlocked_Aeon_1", false));
		Assert.Equal(scr_DataManager.Instance.tablePopulation, resources.currentLevel.roomConfigList.Select(c => c.roomType));

		// With the master key, no keys are given.
		scr_PowerInfoManager.instance.passive.SetActive(scr_PowerInfoManager.instance.passive.masterKey, false, false);
		// A fresh manager finishing again with the master-key passive on leaves keys at 2.
		new GameObject("TutorialManager").AddComponent<scr_TutorialManager>().FinishingCardsTutorial();
		Assert.Equal(2, resources.GetResource(resourceType.Key));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
