/*
 * Tests shared helpers and managers: weighted draws, save and stats persistence into a fresh
 * manager, resource clamping, FX pooling and an unscaled wait. The frame counts treat each
 * Engine.Step as a sixtieth of a second.
 */
using System.Collections;
using Boomlagoon.JSON;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class CoreDataTests
{
	class Waiter : MonoBehaviour
	{
		public bool done;

		public IEnumerator Wait(float seconds)
		{
			yield return Norvinex.Tools.Utils.WaitForSecondsUnscaled(seconds);
			done = true;
		}
	}

	[Fact]
	public void WeightedDrawsFollowWeightsAndSkipZeros()
	{
		Engine.Reset();
		int[] counts = new int[4];
		// Weights 0, 3, 1, 0 over 4000 draws: index 1 should come up about 3000 times, allowed 200
		// either way, and the zero weights never.
		for (int i = 0; i < 4000; i++)
			counts[scr_WorkManager.WeightedProbability(new[] { 0, 3, 1, 0 })]++;
		Assert.Equal(0, counts[0] + counts[3]);
		Assert.InRange(counts[1], 2800, 3200);
	}

	[Fact]
	public void SavedValuesSurviveANewSaveManager()
	{
		GameHost.Start();
		scr_SaveManager save = scr_SaveManager.instance;
		Assert.Null(save.GetJson("Rooms"));
		// The content popup is due once: the second call is false, and that state carries into the
		// reloaded manager.
		Assert.True(save.MustPopContentPopup());
		Assert.False(save.MustPopContentPopup());
		save.SetBool("Watched", true);
		JSONObject rooms = new JSONObject();
		rooms.Add("TutoRoom_0", true);
		save.SetJson("Rooms", rooms);
		save.SaveCurrentState();

		// A second SaveManager on a new object reads what SaveCurrentState wrote.
		scr_SaveManager loaded = new GameObject("Save").AddComponent<scr_SaveManager>();
		Assert.True(loaded.GetBool("Watched", false));
		Assert.False(loaded.GetBool("Other", false, false));
		Assert.True(loaded.GetJson("Rooms").GetBoolean("TutoRoom_0"));
		Assert.False(loaded.MustPopContentPopup());
	}

	[Fact]
	public void StatsKeepTheMinimumAndSurviveANewStatsManager()
	{
		GameHost.Start();
		scr_StatsManager stats = scr_StatsManager.Instance;
		stats.SetStat("CombatRoomCompletionTime", 45, StatOverride.Min);
		// Under StatOverride.Min, 60 does not replace 45; the plain SetStat after it, read in the
		// Global period, stores 60.
		stats.SetStat("CombatRoomCompletionTime", 60, StatOverride.Min);
		Assert.Equal(45, stats.GetStat("CombatRoomCompletionTime", achievementPeriod.Playthrough, CharacterEnum.All));
		stats.SetStat("CombatRoomCompletionTime", 60);
		Assert.Equal(60, stats.GetStat("CombatRoomCompletionTime", achievementPeriod.Global, CharacterEnum.All));
		stats.AddStat("FateViewed_Aeon", 1);
		stats.SaveAchievements();

		scr_StatsManager loaded = new GameObject("Stats").AddComponent<scr_StatsManager>();
		Assert.Equal(1, loaded.GetStat("FateViewed_Aeon", achievementPeriod.Global, scr_GOList.Instance.currentCharacter));
	}

	[Fact]
	public void ResourceChangesClampAtZero()
	{
		GameHost.Start();
		scr_ResourceManager res = scr_ResourceManager.Instance;
		res.SetResourceChanges(resourceType.Mana, 5, Vector2.zero, false);
		// 5 minus 8 stops at 0 rather than going to -3.
		res.SetResourceChanges(resourceType.Mana, -8, Vector2.zero, false);
		Assert.Equal(0, res.GetResource(resourceType.Mana));
	}

	[Fact]
	public void PooledFxIsReusedAndReturnsAfterItsLifetime()
	{
		Engine.Reset();
		scr_Pooler pooler = new GameObject("Pooler").AddComponent<scr_Pooler>();
		GameObject prefab = new GameObject("Spark");
		Transform parent = new GameObject("Trap").transform;
		// A 0.5 s lifetime is 30 frames: active at 25, back in the pool by 35, and the next
		// request hands out the same object.
		GameObject fx = pooler.InstantiateFXFromPool(prefab, Vector3.one, Quaternion.identity, parent, 0.5f);
		Assert.True(fx.activeSelf && fx.transform.parent == parent && fx.transform.position == Vector3.one);
		Engine.Step(25);
		Assert.True(fx.activeSelf);
		Engine.Step(10);
		Assert.False(fx.activeSelf);
		Assert.Same(fx, pooler.InstantiateFXFromPool(prefab, Vector3.zero, Quaternion.identity, parent));
		Assert.True(fx.activeSelf);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void WaitForSecondsUnscaledRunsWhileTimeIsStopped()
	{
		Engine.Reset();
		Waiter waiter = new GameObject("Waiter").AddComponent<Waiter>();
		// With time stopped, a 1 s unscaled wait still ends between frame 55 and frame 65.
		Time.timeScale = 0f;
		waiter.StartCoroutine(waiter.Wait(1f));
		Engine.Step(55);
		Assert.False(waiter.done);
		Engine.Step(10);
		Assert.True(waiter.done);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
