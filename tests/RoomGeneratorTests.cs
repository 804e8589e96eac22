/*
 * Drives scr_RoomGenerator through Init, CreateRooms, CreateRoom and InitForTuto on level 1. It
 * checks the rooms left in scr_GOList: their x positions, chosen templates and enemy configs,
 * lights, spawner renderers, lightmap indices and floor materials. The scr_DevManager switches
 * steer template choice, either forcing one test room or walking over every template. Each test
 * starts from Start, which resets the managers and both level indices, and most end by asserting
 * that no log line starts with Error.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class RoomGeneratorTests
{
	// The level start's part: managers up, level 1 running.
	static scr_RoomGenerator Start()
	{
		GameHost.Start();
		// Both indices are 1, so every template picked below is a level-1 one, prefixed "1_".
		scr_GameManager.levelIndex = 1;
		scr_GameManager.falseLevelIndex = 1;
		return new scr_RoomGenerator();
	}

	static scr_RoomConfig Combat(int id, combatType combat)
	{
		// The enum's int value is passed as the difficulty, so the config gets that combatType.
		scr_RoomConfig cfg = new scr_RoomConfig(id);
		cfg.SetRoomDifficulty((int)combat);
		return cfg;
	}

	static void AssertNoError()
	{
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	/// <summary>
	/// Returns the index-th child under the named root object of a room.
	/// </summary>
	static Transform Child(scr_Room room, string root, int index)
	{
		return room.transform.Find(root).GetChild(index);
	}

	[Fact]
	public void CreateRoomsBuildsEachRoomFromItsTemplate()
	{
		scr_RoomGenerator generator = Start();
		scr_RoomConfig shop = new scr_RoomConfig(2) { roomType = roomTypeEnum.Shop };
		List<scr_RoomConfig> configs = new List<scr_RoomConfig> { Combat(0, combatType.Easy), Combat(1, combatType.Easy), shop };

		// The light intensities checked below, 1.5 and 2.25, depend on this ratio.
		scr_RenderSettings.Instance.lightRatioPC = 1.5f;

		// The player's locale writes decimals with a comma; the templates' points still read as such.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// Kept in try so the test's culture is put back even if Init throws.
			generator.Init(configs);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}

		List<scr_Room> rooms = scr_GOList.Instance.rooms;
		// Rooms are laid out along x, 75 units apart, in config order.
		Assert.Equal(new[] { 0f, 75f, 150f }, rooms.Select(r => r.transform.position.x));
		// The two easy rooms take the two easy templates between them, in either order.
		Assert.Equal(new[] { "1_E1", "1_E2" }, configs.Take(2).Select(c => c.roomTemplateIndex).OrderBy(t => t));
		for (int i = 0; i < 2; i++)
		{
			// Each combat config picks config 1 or 2 of its template, and the room carries the
			// same name.
			Assert.Matches("^config_" + configs[i].roomTemplateIndex + "_[12]$", configs[i].nmeConfig);
			Assert.Equal(configs[i].nmeConfig, rooms[i].nmeConfig);
		}
		// A shop takes the Shop template and gets no enemy config.
		Assert.Equal("Shop", shop.roomTemplateIndex);
		Assert.Null(shop.nmeConfig);

		foreach (scr_Room room in rooms)
		{
			// Rooms are left inactive with their scenery queued rather than loaded: one entry each
			// in _SceneryToLoads.
			Assert.False(room.gameObject.activeSelf);
			Assert.Single(room._SceneryToLoads);
			Assert.Equal(new[] { 1.5f, 2.25f }, room.lights.Select(l => l.intensity));
			Renderer[] spawners = room.GetComponentsInChildren<Renderer>(true).Where(r => r.name.StartsWith("mdl_Spawner_") || r.name == "characterSpawner").ToArray();
			// Spawner renderers are searched among inactive children too; the shop has two, the
			// combat rooms one each, and none may render.
			Assert.Equal(room == rooms[2] ? 2 : 1, spawners.Length);
			Assert.All(spawners, r => Assert.False(r.enabled));
		}
		Light sun = rooms[0].lights[0];
		Assert.Equal(LightType.Directional, sun.type);
		Assert.Equal(LightShadows.Soft, sun.shadows);
		Assert.Equal(new Color(1f, 0.9f, 0.8f, 1f), sun.color);
		Assert.Equal(12f, rooms[0].lights[1].range);

		// Each template brings 2 lightmaps; its local index 1 lands after the earlier rooms' ones.
		Assert.Equal(new[] { 1, 3, 5 }, rooms.Select(r => Child(r, "animSceneryRoot", 0).GetComponent<Renderer>().lightmapIndex));
		// All three templates' maps are appended to the shared LightmapSettings list.
		Assert.Equal(6, LightmapSettings.lightmaps.Length);
		// A floor tile in room 1: its material scale and offset are checked, and its world
		// position includes room 1's x of 75.
		Material tile = Child(rooms[1], "floorRoot", 1).GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(new Vector2(0.1925f, 0.1925f), tile.mainTextureScale);
		Assert.Equal(new Vector2(-0.25f, 0f), tile.mainTextureOffset);
		Assert.Equal(new Vector3(79f, 0f, 0f), Child(rooms[1], "floorRoot", 1).position);

		// Init also creates the astarMarker object and stores it in scr_GOList.
		Assert.Equal("astarMarker", scr_GOList.Instance.astar.name);
		AssertNoError();
	}

	[Fact]
	public void MissingTemplateIsLoggedAndItsRoomStaysActiveAndEmpty()
	{
		scr_RoomGenerator generator = Start();
		// A mystery Baby room, whose template path roomTemplate/special/Baby cannot be found.
		scr_RoomConfig baby = new scr_RoomConfig(0) { roomType = roomTypeEnum.Mystery, special = specialRoom.Baby };

		generator.CreateRooms(new List<scr_RoomConfig> { baby, Combat(1, combatType.Hard) });
		Engine.Step();

		scr_Room room = scr_GOList.Instance.rooms[0];
		// Exactly one error, naming the path; that room stays active with no children, while the
		// next room is built normally and inactive.
		Assert.Contains("Error: Cannot find room : roomTemplate/special/Baby", Engine.Logs);
		Assert.Single(Engine.Logs, l => l.StartsWith("Error"));
		Assert.True(room.gameObject.activeSelf);
		Assert.Equal(0, room.transform.childCount);
		Assert.False(scr_GOList.Instance.rooms[1].gameObject.activeSelf);
	}

	[Fact]
	public void NewCardPicksAgainWhileTutorialRoomsKeepTheirNames()
	{
		scr_RoomGenerator generator = Start();
		scr_RoomConfig cfg = Combat(4, combatType.Hard);
		// The record arrives with a template, config and modifier already set.
		cfg.roomTemplateIndex = "1_E1";
		cfg.nmeConfig = "config_1_E1_1";
		cfg.containModifier = true;
		cfg.modifierType = modifierTypeEnum.Chtulhu;

		// With true, none of the preset choices survive: the modifier is cleared, and a hard
		// template and one of its configs replace the easy ones.
		GameObject room = generator.CreateRoom(cfg, new Vector3(300f, 0f, 0f), true);

		Assert.False(cfg.containModifier);
		Assert.StartsWith("1_H", cfg.roomTemplateIndex);
		Assert.Matches("^config_" + cfg.roomTemplateIndex + "_[12]$", cfg.nmeConfig);
		Assert.Equal(cfg.roomTemplateIndex, room.GetComponent<scr_Room>().roomTemplate);
		Assert.Equal(300f, room.transform.position.x);
		Assert.False(room.activeSelf);
		Assert.Equal(4, room.transform.Find("floorRoot").childCount);

		scr_RoomConfig tuto = new scr_RoomConfig(0) { roomType = roomTypeEnum.Combat, roomTemplateIndex = "1_Tuto", nmeConfig = "config_1_Tuto_1" };
		// InitForTuto keeps the tutorial names as given and puts the room's characterSpawner at z
		// -8.
		generator.InitForTuto(new List<scr_RoomConfig> { tuto });
		// Index 1, as the list already holds a room before this one.
		scr_Room tutoRoom = scr_GOList.Instance.rooms[1];
		Assert.Equal("1_Tuto", tuto.roomTemplateIndex);
		Assert.Equal("config_1_Tuto_1", tuto.nmeConfig);
		Assert.Equal(new Vector3(0f, 0f, -8f), tutoRoom.transform.Find("characterSpawner").position);
		AssertNoError();
	}

	[Fact]
	public void SpecificTestRoomTakesTheForcedTemplateConfigAndGoldCard()
	{
		scr_RoomGenerator generator = Start();
		scr_DevManager dev = scr_DevManager.Instance;
		// With useSpecificRoom only the first config takes the dev type, difficulty, reward,
		// template and config; useGoldCard makes it gold with a GoldMonster modifier.
		dev.useSpecificRoom = true;
		dev.useGoldCard = true;
		dev.roomType = roomTypeEnum.Combat;
		dev.combatRoomType = combatType.Hard;
		dev.reward = rewardType.Big;
		dev.roomForTest = "1_H2";
		dev.configForRoomForTest = "2";
		List<scr_RoomConfig> configs = new List<scr_RoomConfig> { Combat(0, combatType.Easy), Combat(1, combatType.Easy) };

		generator.CreateRooms(configs);

		scr_RoomConfig cfg = configs[0];
		Assert.True(cfg.roomTypeIsOverriden);
		Assert.Equal(combatType.Hard, cfg.combat);
		Assert.Equal(rewardType.Big, cfg.reward);
		Assert.Equal("1_H2", cfg.roomTemplateIndex);
		// configForRoomForTest "2" becomes config_1_H2_2.
		Assert.Equal("config_1_H2_2", cfg.nmeConfig);
		Assert.True(cfg.isGold && cfg.containModifier);
		Assert.Equal(modifierTypeEnum.GoldMonster, cfg.modifierType);
		Assert.False(configs[1].roomTypeIsOverriden);
		Assert.StartsWith("1_E", configs[1].roomTemplateIndex);
		Assert.Contains("Log: Using Specified Room", Engine.Logs);
		AssertNoError();
	}

	[Fact]
	public void TestAllWalksTemplatesAndConfigsInOrder()
	{
		scr_RoomGenerator generator = Start();
		scr_DevManager dev = scr_DevManager.Instance;
		// Both flags together walk every level-1 template and both configs of each across 16 rooms
		// in a fixed order. Afterwards levelForTest moves on to 2 and combatRoomType goes back to
		// Easy.
		dev.testAllCombat = true;
		dev.testAllRoom = true;
		dev.levelForTest = 1;
		List<scr_RoomConfig> configs = Enumerable.Range(0, 16).Select(i => Combat(i, combatType.Hard)).ToList();

		generator.CreateRooms(configs);

		Assert.Equal(new[] { "E1_1", "E1_2", "E2_1", "E2_2", "M1_1", "M1_2", "M2_1", "M2_2", "M1_boss_1", "M1_boss_2", "M2_boss_1", "M2_boss_2", "H1_1", "H1_2", "H2_1", "H2_2" }.Select(c => "config_1_" + c), configs.Select(c => c.nmeConfig));
		Assert.Equal(2, dev.levelForTest);
		Assert.Equal(combatType.Easy, dev.combatRoomType);
		// config_1_E1_2 places the avatar itself; the others leave the template's spawn point.
		List<scr_Room> rooms = scr_GOList.Instance.rooms;
		Assert.Equal(new[] { -6f, -3f, -6f }, rooms.Take(3).Select(r => r.transform.Find("characterSpawner").position.z));
		// The count logged is 16, the same as the number of rooms here.
		Assert.Contains("Log: Total count of obstacle in the game : 16", Engine.Logs);
		AssertNoError();

		// With testAllCombat alone the walk stops after the last template: the rest become locked Prisons.
		generator = Start();
		scr_DevManager.Instance.testAllCombat = true;
		configs = Enumerable.Range(0, 5).Select(i => Combat(i, combatType.Easy)).ToList();

		generator.CreateRooms(configs);

		Assert.Equal(new[] { "config_1_E1_1", "config_1_E1_2", "config_1_E2_1", "config_1_E2_2" }, configs.Take(4).Select(c => c.nmeConfig));
		Assert.Equal(roomTypeEnum.Mystery, configs[4].roomType);
		Assert.True(configs[4].locked);
		Assert.Equal("Prison", configs[4].roomTemplateIndex);
		// The Prison template is still built: two children under lightRoot.
		Assert.Equal(2, scr_GOList.Instance.rooms[4].transform.Find("lightRoot").childCount);
		AssertNoError();
	}
}
