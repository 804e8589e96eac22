/*
 * Plays rooms through scr_Room from entry to end. MakeRoom builds a combat room by hand the way
 * the generator leaves one; Enter makes it current, activates it and calls InitManager; KillAll
 * hits every enemy in scr_GOList. The tests follow a room from arrival through the enemy wave to
 * the exit button, and re-entry after a finished or an abandoned fight. They also check what
 * ProcessLootOnRoomEnd keeps in the config, the cards-tutorial boss room, and challenges and
 * modifiers. ArriveInRoom is always called after Enter, and the wave only starts after it.
 */
using System.Linq;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class RoomTests
{
	// A combat room as the room generator leaves it (scenery to load, a light, the spawn point),
	// disabled; its enemy config is tests/Resources/roomTemplate/Combat/Lvl_1/...
	static scr_Room MakeRoom(scr_RoomConfig config)
	{
		// The fixed template and config names select the test's own enemy config, which spawns two
		// enemies.
		config.roomType = roomTypeEnum.Combat;
		config.roomTemplateIndex = "1_RoomTests";
		config.nmeConfig = "config_RoomTests";
		GameObject go = new GameObject("room" + config.roomID);
		scr_Room room = go.AddComponent<scr_Room>();
		room.Setup(config);
		room._SceneryToLoads.Add(new ToLoad("Floor", "TestRoom/", Vector3.zero, Vector3.zero, Vector3.one));
		Light light = new GameObject("mdl_Light_0").AddComponent<Light>();
		light.transform.parent = go.transform;
		room.lights.Add(light);
		new GameObject("characterSpawner").AddComponent<wrp_SpawnPoint>().transform.parent = go.transform;
		// Left inactive so that Enter's SetActive(true) is what starts the room.
		go.SetActive(false);
		return room;
	}

	static void Enter(scr_Room room)
	{
		// Made current before activation and InitManager, then stepped once so entry can load the
		// room.
		scr_GOList.Instance.currentActiveRoom = room;
		room.gameObject.SetActive(true);
		room.InitManager();
		Engine.Step();
	}

	static void KillAll()
	{
		// Iterates over a copy, as enemies killed here leave scr_GOList.nmes.
		foreach (scr_NmeMain nme in scr_GOList.Instance.nmes.ToArray())
		{
			// 100 damage to each enemy; the step after lets their deaths be processed.
			nme.ReceiveHit(new HitData(false, 100, false, false, false, Vector3.zero, null, "test"));
		}
		Engine.Step();
	}

	[Fact]
	public void CombatRoomRunsFromEntryToItsEnd()
	{
		GameHost.Start();
		scr_GameManager.levelIndex = 1;
		scr_Avatar avatar = scr_GOList.Instance.avatar;
		scr_RoomConfig config = new scr_RoomConfig(1) { reward = rewardType.Small, containGlyphKey = true };
		scr_Room room = MakeRoom(config);
		Enter(room);

		// Entry loads the queued Floor scenery under sceneryRoot and spawns two enemies, but the
		// wave waits for ArriveInRoom and the 120 steps after it.
		Assert.NotNull(room.sceneryRoot.transform.Find("mdl_Scenery_0"));
		Assert.Equal(2, scr_GOList.Instance.nmes.Count);
		Assert.False(room.nmeManager.enemyWaveLaunched);
		avatar.ArriveInRoom();
		Engine.Step(120);
		Assert.True(room.nmeManager.enemyWaveLaunched);
		Assert.True(avatar.IsInCombat());

		// All dead: exit button and ExitUI up, combat over, a completion time of 2 recorded, the
		// config marked visited, and the chest holding the glyph key that containGlyphKey asked
		// for.
		KillAll();
		Assert.True(room.endButtonActivated);
		Assert.False(avatar.IsInCombat());
		Assert.True(scr_PanelManager.Instance.GetPanel("ExitUI").gameObject.activeSelf);
		Assert.True(avatar.teleportParameters.canShowHandFX);
		Assert.Equal(2, scr_StatsManager.Instance.GetStat("CombatRoomCompletionTime", achievementPeriod.Global, CharacterEnum.All));
		Assert.True(config.visited);
		Assert.Equal(new[] { lootType.GlyphKey }, room.GetComponentInChildren<scr_Loot_Chest>().loots);
		// 90 steps after the end, the room light has dimmed to 0.3.
		Engine.Step(90);
		Assert.Equal(0.3f, room.lights[0].intensity, 3);

		// Left with its reward chest shut, the room is built again from its config and gets it back,
		// dimmed at once, with no enemy, its exit open on arrival.
		room.ProcessLootOnRoomEnd();
		room.gameObject.SetActive(false);
		Assert.Single(config.containedChests);
		// mustSpawnLoot asks the rebuilt room to restore its chest; entry consumes the flag.
		config.mustSpawnLoot = true;
		scr_Room again = MakeRoom(config);
		Enter(again);
		Assert.Equal(0.3f, again.lights[0].intensity, 3);
		Assert.Equal(new[] { lootType.GlyphKey }, again.GetComponentInChildren<scr_Loot_Chest>().loots);
		Assert.False(config.mustSpawnLoot);
		// A finished room spawns no enemies, and arrival opens the exit at once.
		Assert.Empty(scr_GOList.Instance.nmes);
		avatar.ArriveInRoom();
		Engine.Step();
		Assert.True(again.endButtonActivated);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void CombatRoomLeftMidFightKeepsItsEnemiesOnReentry()
	{
		GameHost.Start();
		scr_Room room = MakeRoom(new scr_RoomConfig(1));
		Enter(room);
		scr_GOList.Instance.avatar.ArriveInRoom();
		Engine.Step();
		// Left after arrival but before any kill: on re-entry both enemies are still there, and
		// killing them ends the room.
		room.gameObject.SetActive(false);
		Enter(room);
		Assert.Equal(2, scr_GOList.Instance.nmes.Count);
		scr_GOList.Instance.avatar.ArriveInRoom();
		KillAll();
		Assert.True(room.endButtonActivated);
	}

	[Fact]
	public void RoomEndKeepsOnlyUnopenedChestsAndPutsLootOnGround()
	{
		GameHost.Start();
		scr_RoomConfig config = new scr_RoomConfig(2);
		scr_Room room = MakeRoom(config);
		Enter(room);
		// Set after entry, so ProcessLootOnRoomEnd sees a live challenge and moves it to
		// wasChallenge.
		config.containChallenge = true;
		scr_LootManager loots = scr_LootManager.instance;
		// One chest already opened and one not; only the unopened one is kept, recorded as locked.
		loots.SpawnChest(default, Vector3.zero, true, false).GetComponent<scr_Loot_Chest>().opened = true;
		loots.SpawnChest(default, Vector3.zero, false, true);
		// Two glyph keys that differ in the last flag; one of them ends up in containedLoots.
		loots.SpawnLoot(lootType.GlyphKey, Vector3.zero, 1, 15, false, true);
		loots.SpawnLoot(lootType.GlyphKey, Vector3.zero, 1, 15, false, false);
		scr_Loot[] items = room.GetComponentsInChildren<scr_Loot>();
		GameObject mana = new GameObject("mana");
		// Mana on the ground is collected into the resource, 7, and its object hidden; the life
		// essence object is destroyed, so it compares equal to null.
		mana.AddComponent<scr_Loot_Mana>().Amount = 7;
		mana.transform.parent = room.transform;
		GameObject essence = new GameObject("essence");
		essence.AddComponent<scr_Loot_LifeEssence>();
		essence.transform.parent = room.transform;
		// A rock over the first spot of the spiral around the spawn point.
		GameObject rock = new GameObject("rock") { layer = Layer.Obstacle };
		rock.AddComponent<BoxCollider>();
		rock.transform.position = new Vector3(4.5f, 0.5f, 0);

		room.ProcessLootOnRoomEnd();
		Engine.Step();

		Assert.True(config.containChest);
		Assert.True(config.containedChests.Single().locked);
		Assert.True(config.containGlyphKeyLoot);
		Assert.Single(config.containedLoots);
		Assert.Equal(7, scr_ResourceManager.Instance.GetResource(resourceType.Mana));
		Assert.False(mana.activeSelf);
		Assert.True(essence == null);
		// With the 0-degree spot on the 4.5 circle blocked by the rock, the two items land at 38
		// and 76 degrees instead.
		Assert.True(items[0].transform.position == Quaternion.Euler(0, 38, 0) * new Vector3(4.5f, 0, 0));
		Assert.True(items[1].transform.position == Quaternion.Euler(0, 76, 0) * new Vector3(4.5f, 0, 0));
		Assert.True(config.wasChallenge);
		Assert.False(config.containChallenge);
	}

	[Fact]
	public void CardsTutorialBossRoomNeverOpensItsExit()
	{
		GameHost.Start();
		// In the cards tutorial the boss room's exit must stay shut even after all kills and a
		// direct ActivateEndButton; TutoMission shows instead of ExitUI.
		scr_GameManager.Instance.inTutorial = InTutorialEnum.CardsTutorial;
		scr_RoomConfig config = new scr_RoomConfig(4);
		config.SetBossRoom();
		scr_Room room = MakeRoom(config);
		Enter(room);
		// The rune is already taken, so the room only had a boss.
		config.containBossRune = false;
		scr_GOList.Instance.avatar.ArriveInRoom();
		Engine.Step();

		KillAll();
		room.ActivateEndButton();
		Assert.False(room.endButtonActivated);
		Assert.Null(scr_PanelManager.Instance.GetPanel("ExitUI"));
		Assert.NotNull(scr_PanelManager.Instance.GetPanel("TutoMission"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void EndedChallengeEndsTheRoomAndModifierLastsTheFight()
	{
		GameHost.Start();
		scr_GameManager.levelIndex = 1;
		scr_Avatar avatar = scr_GOList.Instance.avatar;
		// A Timed challenge: two steps after arrival the room holds a scr_ChallengeTimer.
		scr_RoomConfig config = new scr_RoomConfig(1) { containChallenge = true, challengeType = challengeTypeEnum.Timed };
		scr_Room room = MakeRoom(config);
		Enter(room);
		avatar.ArriveInRoom();
		Engine.Step(2);
		Assert.IsType<scr_ChallengeTimer>(room.roomChallenge);
		// 60 * 60 steps let the timer run out: the challenge fails and ends the room, its enemies
		// are cleared, and no completion time is recorded.
		Engine.Step(60 * 60);
		Assert.True(room.endButtonActivated);
		Assert.True(room.roomChallenge.failed);
		Engine.Step();
		Assert.Empty(scr_GOList.Instance.nmes);
		Assert.Equal(0, scr_StatsManager.Instance.GetStat("CombatRoomCompletionTime", achievementPeriod.Global, CharacterEnum.All));

		// InfiniteCharge is off on entry, on from arrival, and removed when the fight ends.
		config = new scr_RoomConfig(2) { containModifier = true, modifierType = modifierTypeEnum.InfiniteCharge };
		room.gameObject.SetActive(false);
		room = MakeRoom(config);
		Enter(room);
		Assert.False(avatar.infiniteCharge);
		avatar.ArriveInRoom();
		Engine.Step(2);
		Assert.True(avatar.infiniteCharge);
		KillAll();
		Assert.False(avatar.infiniteCharge);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void AShadowWalkDuringTheFightFailsANoShadowWalkRoom()
	{
		GameHost.Start();
		scr_GameManager.levelIndex = 1;
		scr_Room room = MakeRoom(new scr_RoomConfig(1) { containChallenge = true, challengeType = challengeTypeEnum.NoShadowWalk });
		Enter(room);
		scr_GOList.Instance.avatar.ArriveInRoom();
		Engine.Step(2);
		Assert.False(room.roomChallenge.ended);
		// Using ShadowWalk mid-fight fails the NoShadowWalk challenge and ends the room.
		Engine.PressAction("ShadowWalk");
		Engine.Step(2);
		Assert.True(room.roomChallenge.failed && room.endButtonActivated);
	}
}
