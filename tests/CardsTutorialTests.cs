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

	// The lobby's tutorial table as the scene holds it, with the progress a former session saved.
	void StartStage(JSONObject saved)
	{
		GameHost.Start();
		if (saved != null)
			scr_SaveManager.instance.SetJson("CardTutorial_CompletedRooms", saved);
		Object.Instantiate(Resources.Load("Tutorial"));
		_Manager = scr_TutorialManager.Instance;
		_Manager.SetSkipToCardTuto();
		scr_GameManager.Instance.inTutorial = InTutorialEnum.CardsTutorial;
		scr_GameManager.Instance.currentGameState.currentLevelState = levelStateEnum.CardTable;
		scr_PanelManager.Instance.GetOrAddPanel("Level");
		scr_DataManager.Instance.OverridingTablePopulationForTutorial();
		_Table = scr_PanelManager.Instance.Get3DKit("TowerTutorial").GetComponent<scr_CardTableForTuto>();
		Engine.Step();
		_Table.Init(3);
		_Manager.Init_CardTutorial();
		Engine.Step(300);
	}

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

	[Fact]
	public void StageDealsTheFirstCardThenShowsStepOne()
	{
		StartStage(null);
		Assert.Equal(12, _Table.cards.Count);
		Assert.Equal(new[] { 0 }, Dealt());
		Assert.False(_Table.cards[0].config.faceDown);
		Assert.True(_Table.cards[4].config.locked && _Table.cards[7].config.containBossRune && _Table.cards[6].config.containUpgrade);
		Assert.DoesNotContain(_Table.cards, c => c.config.containPower);
		Assert.Same(Panel("Tuto").transform, Panel("CardsTutorial_Step01").transform.parent);
		Assert.Equal(0, _Manager.currentTuto2Step);
		Assert.False(_Manager.cardTableShuffling);
		Assert.False(scr_GOList.Instance.avatar.mobility.dmgThrough.IsActive);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void SavedProgressIsLoadedIntoTheRightStep()
	{
		StartStage(null);
		scr_Avatar avatar = scr_GOList.Instance.avatar;
		_Manager.SetRoomCompleted(0);
		_Manager.SetRoomCompleted(1);
		avatar.mobility.SetActive(avatar.mobility.dmgThrough, false, false);
		avatar.keys = 3;
		_Manager.m_WentInShop = true;
		_Manager.m_AlreadyGotKeyFromShop = true;
		_Manager.CardTutorial_OnStepEnd();
		JSONObject saved = scr_SaveManager.instance.GetJson("CardTutorial_CompletedRooms");
		Assert.True(saved.GetBoolean("TutoRoom_1") && saved.GetBoolean("JumpBought") && saved.GetBoolean("AlreadyGotKeyFromShop"));
		Assert.False(saved.GetBoolean("TutoRoom_2"));

		StartStage(saved);
		avatar = scr_GOList.Instance.avatar;
		Assert.Equal(2, _Manager.currentTuto2Step);
		Assert.True(avatar.mobility.dmgThrough.IsActive);
		Assert.Equal(1, avatar.keys);
		Assert.True(_Manager.m_WentInShop);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, Dealt());
		Assert.True(_Table.cards[2].greyMask.activeSelf);
		Assert.NotNull(Panel("CardsTutorial_Step03"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void FinishingRoomOneGreysCardTwoAndDealsTheNextBatch()
	{
		StartStage(Saved(0));
		Assert.Equal(new[] { 0, 1, 2 }, Dealt());
		Assert.NotNull(Panel("CardsTutorial_Step02"));

		_Manager.SetRoomCompleted(1);
		_Manager.CardTutorial_OnStepEnd();
		Engine.Step(300);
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

		// Room IDs to cards: 3 is card 2, 4 card 3, 9 card 7, 13 card 8.
		_Manager.SetRoomCompleted(7);
		_Manager.SetRoomCompleted(8);
		Assert.True(_Manager.GetCompletedStatus_CardsTutorialRoom(3));
		Assert.False(_Manager.GetCompletedStatus_CardsTutorialRoom(4));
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

		_Manager.AddFalseClick();
		_Manager.AddFalseClick();
		scr_PanelManager.Instance.onCardTranslation = true;
		_Manager.AddFalseClick();
		scr_PanelManager.Instance.onCardTranslation = false;
		Assert.Null(Panel("Tutorial_FailSafe_Misclick"));

		_Manager.AddFalseClick();
		Assert.Same(Panel("Tuto").transform, Panel("Tutorial_FailSafe_Misclick").transform.parent);
		_Manager.HideFailsafePanels();
		Assert.False(Panel("Tutorial_FailSafe_Misclick").gameObject.activeSelf);
		for (int i = 0; i < 3; i++)
			_Manager.AddFalseClick();
		Assert.Single(scr_Analytic.Instance.events, e => e == "TutorialFailsafeTrigger CardTuto-Misclick");
	}

	[Fact]
	public void JumpPriceLeavesManaForTheShopAndNeverGoesBelowZero()
	{
		StartStage(null);
		scr_ResourceManager resources = scr_ResourceManager.Instance;
		resources.SetResourceChanges(resourceType.Mana, 200, Vector2.zero, false);
		Assert.Equal(50, _Manager.GetJumpPrice());
		resources.SetResourceChanges(resourceType.Mana, -130, Vector2.zero, false);
		Assert.Equal(20, _Manager.GetJumpPrice());
		resources.SetResourceChanges(resourceType.Mana, -30, Vector2.zero, false);
		Assert.Equal(0, _Manager.GetJumpPrice());
	}

	[Fact]
	public void FinishingTheTutorialGrantsResourcesAndCleansUp()
	{
		StartStage(null);
		_Manager.SpawnLastHitManager();
		Engine.Step(70);
		Assert.NotNull(Panel("LastHit_Tuto"));
		scr_ResourceManager resources = scr_ResourceManager.Instance;

		_Manager.FinishingCardsTutorial();
		Engine.Step();
		Assert.Equal(new[] { 100, 2, 3 }, new[] { resourceType.Mana, resourceType.Key, resourceType.Power }.Select(resources.GetResource));
		Assert.True(scr_PanelManager.Instance.GetPanelLevel().hudComponents.talentMenButton.activeSelf);
		Assert.False(_Table.gameObject.activeSelf);
		Assert.Equal(InTutorialEnum.NotInTutorial, scr_GameManager.Instance.inTutorial);
		Assert.Null(Panel("Tuto"));
		Assert.Null(Panel("LastHit_Tuto"));
		Assert.False(scr_LastHit_Tutorial_Manager.Instance);
		Assert.Null(scr_TutorialManager.Instance);
		Assert.False(_Manager);
		Assert.Equal(1, scr_StatsManager.Instance.GetStat("TutorialCompleted", achievementPeriod.Global, CharacterEnum.All));
		Assert.True(scr_SaveManager.instance.GetBool("CardsTutorialCompleted", false) && scr_SaveManager.instance.GetBool("DifficultyUnlocked_Aeon_1", false));
		Assert.Equal(scr_DataManager.Instance.tablePopulation, scr_ResourceManager.Instance.currentLevel.roomConfigList.Select(c => c.roomType));

		// With the master key, no keys are given.
		scr_PowerInfoManager.instance.passive.SetActive(scr_PowerInfoManager.instance.passive.masterKey, false, false);
		new GameObject("TutorialManager").AddComponent<scr_TutorialManager>().FinishingCardsTutorial();
		Assert.Equal(2, resources.GetResource(resourceType.Key));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
