/*
 * Tests the avatar and player components alone on fresh objects after Engine.Reset, with no
 * managers present except those a test adds itself.
 */
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class CoreActorsTests
{
	static T Add<T>() where T : Component
	{
		// Each component gets its own object named after its type.
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void AvatarDiesOnceAndThenRefusesDamage()
	{
		Engine.Reset();
		scr_Avatar avatar = Add<scr_Avatar>();
		int deaths = 0;
		avatar.onAvatarDie += () => deaths++;
		avatar.health = 3;
		// Health 3 takes 2 and then 2: the second hit kills, still returns true and fires
		// onAvatarDie once, and the third returns false; after Resurrect a hit of 1 leaves 99.
		Assert.True(avatar.ReceiveDamage(2, "Trap", null, null));
		Assert.True(avatar.ReceiveDamage(2, "Trap", null, null));
		Assert.False(avatar.ReceiveDamage(1, "Trap", null, null));
		Assert.Equal(0, avatar.health);
		Assert.Equal(1, deaths);
		avatar.Resurrect();
		Assert.True(avatar.ReceiveDamage(1, "Trap", null, null));
		Assert.Equal(99, avatar.health);
	}

	[Fact]
	public void AvatarKeysAreTheKeyResource()
	{
		Engine.Reset();
		scr_ResourceManager resources = Add<scr_ResourceManager>();
		scr_Avatar avatar = Add<scr_Avatar>();
		avatar.keys = 2;
		Assert.Equal(2, resources.GetResource(resourceType.Key));
		// Keys and the Key resource are one value: 2 set on the avatar reads back, adding 3 gives
		// 5, and SetStartingResource brings it to 0.
		resources.SetResourceChanges(resourceType.Key, 3, Vector2.zero, false);
		Assert.Equal(5, avatar.keys);
		avatar.SetStartingResource();
		Assert.Equal(0, resources.GetResource(resourceType.Key));
	}

	[Fact]
	public void PlayerLevelFollowsCompletedAndShownMissions()
	{
		Engine.Reset();
		scr_StatsManager stats = Add<scr_StatsManager>();
		scr_Player player = Add<scr_Player>();
		player.missionsPerLevel = new[] { 1, 2 };
		player.hardMissions = new[] { 3 };
		for (int i = 0; i < 4; i++)
			player.AddMission(false);
		Assert.Equal(new[] { 1, 2, 3 }, stats.missions.ConvertAll(m => m.uniqueID).ToArray());
		Assert.Equal(new[] { 0, 1, 1 }, stats.missions.ConvertAll(m => m.rank).ToArray());
		stats.missions.ForEach(m => m.completed = m.uniqueID < 3);
		Assert.Equal(1, player.GetRealLevel());
		Assert.Equal(1, player.GetMissionCountToReach(CharacterEnum.Aeon, 1));
		// Completed missions raise the real level at once, while the shown level moves only
		// through AddShownMission, which returns false when a call has nothing to show.
		Assert.Equal(0, player.GetLevel());
		Assert.False(player.AddShownMission(true));
		Assert.True(player.AddShownMission(false));
		Assert.Equal(1, player.playerLevelsShown[0]);
		stats.missions[2].completed = true;
		Assert.True(player.AddShownMission(true));
		Assert.True(player.AddShownMission(false));
		Assert.False(player.AddShownMission(false));
		Assert.Equal(2, player.GetLevel());
		Assert.True(player.GetMissionCountToReach(CharacterEnum.Aeon, player.GetRealLevel()) <= 0);
	}
}
