/*
 * Checks scr_RoomConfig, the record each room is built from. It covers difficulty and reward drawn
 * under the record's own seed, the enemy-config path, Copy onto another card, the mystery-room
 * setup and the boss flags. StartPredeterminedRandom and StopPredeterminedRandom bracket the
 * draws, so they replay from randomSeed and the caller's Random state is restored afterwards.
 */
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class RoomConfigTests
{
	[Fact]
	public void RoomCardRecordIsSetUpAndCopied()
	{
		GameHost.Start();
		// SetRoomDifficulty draws between Start and StopPredeterminedRandom, so the same seed
		// gives the same reward.
		scr_RoomConfig config = new scr_RoomConfig(3);
		config.StartPredeterminedRandom();
		config.SetRoomDifficulty(2);
		config.StopPredeterminedRandom();
		// Difficulty 2 gives combatType.Hard, and the reward falls from Medium to Big.
		Assert.Equal(combatType.Hard, config.combat);
		Assert.InRange(config.reward, rewardType.Medium, rewardType.Big);
		config.roomTemplateIndex = "2c";
		config.nmeConfig = "config_2c_1";
		// The full expected path pins how the level folder, template and config name are joined.
		Assert.Equal("roomTemplate/Combat/Lvl_2/Config/Difficulty 1/config_2c_1", config.GetRoomNmeConfigPath());

		scr_RoomConfig card = new scr_RoomConfig(9);
		// Copy takes over the source's roomID, 3 instead of 9, along with its path fields.
		card.Copy(config);
		Assert.Equal(3, card.roomID);
		Assert.Equal(config.GetRoomNmeConfigPath(), card.GetRoomNmeConfigPath());
		// Altar IDs count up from 0, and after two calls altarInfos holds two entries.
		Assert.Equal(0, card.GetNextAltarID());
		Assert.Equal(1, card.GetNextAltarID());
		Assert.Equal(2, card.altarInfos.Count);
		// Once it is a mystery room, the card has no enemy config and its room path is the special
		// folder.
		card.ConfigureMystery(false);
		Assert.Null(card.GetRoomNmeConfigPath());
		Assert.Equal("roomTemplate/special/", card.GetRoomPath());
	}

	[Fact]
	public void SeedSwapReplaysTheRoomsDrawsAndRestoresTheCallers()
	{
		GameHost.Start();
		scr_RoomConfig config = new scr_RoomConfig(1);
		// The twin shares the seed, so it must replay exactly the same three draws.
		scr_RoomConfig twin = new scr_RoomConfig(2) { randomSeed = config.randomSeed };
		Random.seed = 777;
		// Start and Stop are both called twice: nesting must still hand back the caller's seed 777
		// at the end.
		config.StartPredeterminedRandom();
		config.StartPredeterminedRandom();
		int[] draws = { Random.Range(0, 1000), Random.Range(0, 1000), Random.Range(0, 1000) };
		config.StopPredeterminedRandom();
		config.StopPredeterminedRandom();
		Assert.Equal(777, Random.seed);

		twin.StartPredeterminedRandom();
		Assert.Equal(draws, new[] { Random.Range(0, 1000), Random.Range(0, 1000), Random.Range(0, 1000) });
		twin.StopPredeterminedRandom();
		Assert.Equal(777, Random.seed);
	}

	[Fact]
	public void ConfigureMysteryDrawsOnceThenTakesTheOverride()
	{
		GameHost.Start();
		scr_ResourceManager resources = scr_ResourceManager.Instance;
		Random.seed = 5;
		// Measures where the seed ends after one weighted draw from 5, to show that a forced
		// ConfigureMystery still makes exactly that one draw.
		LoF.scr_WorkManager.WeightedProbability(resources.GetMysteryRoomNatureData());
		int afterOneDraw = Random.seed;

		scr_RoomConfig forced = new scr_RoomConfig(1);
		Random.seed = 5;
		// A forced Sacrificial room is typed Sacrificial, holds a shop and is locked.
		forced.ConfigureMystery(true, (int)specialRoom.Sacrificial);
		Assert.Equal(afterOneDraw, Random.seed);
		Assert.Equal(roomTypeEnum.Sacrificial, forced.roomType);
		Assert.True(forced.containShop);
		Assert.True(forced.locked);

		// Drawn rather than forced, a sacrificial room stays a mystery room.
		resources.mysteryRoomNatureData = new int[9];
		// Only Sacrificial has any weight, so the draw cannot land elsewhere.
		resources.mysteryRoomNatureData[(int)specialRoom.Sacrificial] = 1;
		scr_RoomConfig drawn = new scr_RoomConfig(2);
		drawn.ConfigureMystery(false);
		Assert.Equal(specialRoom.Sacrificial, drawn.special);
		Assert.Equal(roomTypeEnum.Mystery, drawn.roomType);

		// The developer's loot needs an override; on a first run the glitch glyph loot (19) is out.
		resources.mysteryRoomNatureData[(int)specialRoom.Sacrificial] = 0;
		// Only RandomLoot can be drawn now; with index 19 ruled out, loot 3 is the only one left
		// with weight.
		resources.mysteryRoomNatureData[(int)specialRoom.RandomLoot] = 1;
		resources.mysteryRoomRandomLootData = new int[20];
		resources.mysteryRoomRandomLootData[19] = 100;
		resources.mysteryRoomRandomLootData[3] = 1;
		// With the dev override on, the drawn room still gets loot 3, while the forced call takes
		// loot 7.
		scr_DevManager.Instance.forceMysteryLoot = true;
		scr_DevManager.Instance.mysteryRoomLoot = (lootType)7;
		drawn.ConfigureMystery(false);
		Assert.Equal((lootType)3, drawn.mysteryLoot);
		forced.ConfigureMystery(false, (int)specialRoom.RandomLoot);
		Assert.Equal((lootType)7, forced.mysteryLoot);
	}

	[Fact]
	public void HadBossAfterTheRuneIsTaken()
	{
		GameHost.Start();
		scr_RoomConfig config = new scr_RoomConfig(1);
		// HaveBoss follows the rune, while HadBoss still holds after the rune is taken.
		config.SetBossRoom(2);
		Assert.True(config.HaveBoss);
		config.containBossRune = false;
		Assert.False(config.HaveBoss);
		Assert.True(config.HadBoss);

		// A card copied over with a record without rune keeps that it had one.
		scr_RoomConfig card = new scr_RoomConfig(2);
		card.SetBossRoom();
		// Copying a record with no boss over the card leaves HadBoss set; a fresh record never had
		// a boss.
		card.Copy(new scr_RoomConfig(3));
		Assert.True(card.HadBoss);
		Assert.False(new scr_RoomConfig(4).HadBoss);
	}
}
