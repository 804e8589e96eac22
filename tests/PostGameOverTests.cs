/*
 * Tests the post-game-over panel: each test ends a run through EndRun, fills the player, stats and
 * score singletons, opens the panel and steps until its reveal sequence reaches the level popup or
 * the Continue button. Labels and counts are checked against those inputs, along with the saves,
 * analytics events and game state the screen leaves. Clicks go straight to the button delegates
 * and have to wait out the panel manager's button lock.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

public class PostGameOverTests
{
	static scr_StatsManager Stats => scr_StatsManager.Instance;

	// A run that has just ended: its difficulty and how far it went.
	static void EndRun(Difficulty difficulty, int levelCompletion)
	{
		GameHost.Start();
		scr_GameManager.Instance.difficulty = difficulty;
		// Sets how far the run got; with 2 the time labels read Not completed, with 3 they show
		// times.
		scr_Player.Instance.karma._MaxLevelCompletion = levelCompletion;
	}

	static scr_Unlock Unlock(string typeName, int index)
	{
		scr_Unlock unlock = new GameObject(typeName).AddComponent<scr_Unlock>();
		unlock.TypeName = typeName;
		unlock.selectedIndex = index;
		return unlock;
	}

	static scr_PostGameOver Open()
	{
		return scr_PanelManager.Instance.AddPanel("PostGameOver").GetComponent<scr_PostGameOver>();
	}

	static void StepUntil(Func<bool> done)
	{
		// Waits up to 1200 frames, 20 s at 60 per step, then fails if the condition is still
		// false.
		for (int i = 0; i < 1200 && !done(); i++)
			Engine.Step();
		Assert.True(done());
	}

	static void Click(GameObject button)
	{
		EventDelegate.Execute(button.GetComponent<UIButton>().onClick);
	}

	[Fact]
	public void WonRunCountsTwoMissionsRevealsTheLevelRewardThenOffersContinue()
	{
		EndRun(Difficulty.NormalMode, 3);
		scr_Player player = scr_Player.Instance;
		for (int i = 0; i < 3; i++)
			player.AddMission(false);
		// Mission 1 was already completed and shown; only the two queued as recently completed
		// count on this screen.
		Stats.missions[0].completed = Stats.missions[0].shown = true;
		for (int i = 1; i < 3; i++)
		{
			Stats.missions[i].completed = true;
			Stats.recentlyCompletedMissions.Enqueue(Stats.missions[i]);
		}
		// Reward 1 as a relic at index 3 is saved as Unlock_Relic_3 once the screen reveals it.
		player.rewards[1].TypeName = "Relic";
		player.rewards[1].selectedIndex = 3;
		// 1234.7 is shown as 1234, truncated; 3725 s reads 1:02:05 (3600 + 120 + 5), and the best
		// time's 3725400 ms gives the same label.
		scr_ScoreManager.instance.CurrentPoint = scr_ScoreManager.instance.HighPoint = 1234.7f;
		scr_ScoreManager.instance.isNewHighScore = true;
		Stats.lastPlaythroughTime = 3725;
		Stats.lastPlaythroughTotalKills = 40;
		Stats.lastPlaythroughTotalLastHits = 12;
		Stats.currentTimeNewRecord = true;
		Stats.SetStat("CompletionTimeMilliSecond", 3725400);

		scr_PostGameOver screen = Open();
		Engine.Step();
		var missions = screen.missionZone;
		var performance = screen.performanceZone;
		Assert.Equal("2 missions completed", missions.completedMissionsLabel.text);
		Assert.Equal("1 reward unlocked", missions.unlockedRewardsLabel.text);
		Assert.Equal("3 missions to the next unlock", missions.missionsForNextLabel.text);
		Assert.Equal(new[] { "1234", "1234", "1:02:05", "1:02:05", "40", "12" }, new[] { performance.currentScoreLabel.text,
			performance.highscoreLabel.text, performance.currentTimeLabel.text, performance.bestTimeLabel.text,
			performance.killsLabel.text, performance.lasthitsLabel.text });
		Assert.True(scr_SaveManager.instance.GetBool("RewardAeon1", false));
		Assert.True(scr_SaveManager.instance.GetBool("Unlock_Relic_3", false));
		Assert.Contains("UnlockMissionReward Aeon 1 Level2Reward False", scr_Analytic.Instance.events);
		Assert.True(scr_GameManager.Instance.InPostGameOver);

		// The level popup comes first, with Continue hidden; once Continue appears the popup is
		// gone and the record badges are up.
		StepUntil(() => missions.levelPopup.gameObject.activeSelf);
		Assert.Equal("New reward", missions.levelPopup.titleLabel.text);
		Assert.Equal(3, missions.levelCircle.currentMissionCount);
		Assert.False(screen.ContinueButton.activeSelf);
		StepUntil(() => screen.ContinueButton.activeSelf);
		Assert.False(missions.levelPopup.gameObject.activeSelf);
		Assert.True(missions.unlockedRewardsLabel.gameObject.activeSelf);
		Assert.True(performance.newHighscore.activeSelf && performance.newBestTime.activeSelf);
		Assert.Equal(0f, scr_PanelManager.Instance.blackScreen.alpha);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));

		Click(screen.ContinueButton);
		Engine.Step(40);
		Assert.Null(scr_PanelManager.Instance.GetPanel("PostGameOver"));
		Assert.False(scr_GameManager.Instance.InPostGameOver);
		Assert.IsType<scr_TitleScreen>(scr_GameManager.Instance.currentGameState);
	}

	[Fact]
	public void LostRunWithoutMissionsShowsPlaythroughStatsAndMarksTheCircleDone()
	{
		EndRun(Difficulty.NormalMode, 2);
		Stats.AddStat("AnyCreatureKilled", 7);
		Stats.AddStat("LastHit", 3);
		Stats.lastPlaythroughTotalKills = 99;
		Stats.currentTimeNewRecord = true;

		scr_PostGameOver screen = Open();
		var missions = screen.missionZone;
		bool popped = false;
		// popped is or-ed on each frame, so a popup shown and hidden before Continue still fails
		// the test.
		StepUntil(() => (popped |= missions.levelPopup.gameObject.activeSelf) || screen.ContinueButton.activeSelf);
		Assert.False(popped);
		Assert.True(missions.levelCircle.revealingDone);
		Assert.True(missions.completedMissionTween.gameObject.activeSelf);
		Assert.False(missions.completedMissionTween.enabled);
		// With no missions the completed tween is left visible but stopped, and the circle counts
		// as revealed.
		Assert.Equal("0 missions completed", missions.completedMissionsLabel.text);
		Assert.Equal("1 mission to the next unlock", missions.missionsForNextLabel.text);
		Assert.False(missions.unlockedRewardsLabel.gameObject.activeSelf);
		var performance = screen.performanceZone;
		Assert.Equal("Not completed", performance.currentTimeLabel.text);
		Assert.Equal("Not completed", performance.bestTimeLabel.text);
		// Kills and last hits come from the AnyCreatureKilled and LastHit stats, not from the 99
		// in lastPlaythroughTotalKills, and an unfinished run shows no new best time even with
		// currentTimeNewRecord set.
		Assert.Equal("7", performance.killsLabel.text);
		Assert.Equal("3", performance.lasthitsLabel.text);
		Assert.False(performance.newBestTime.activeSelf);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void HardcoreUnlockPopsUnderTheBlackScreenAndOnlyHardMissionsCount()
	{
		EndRun(Difficulty.HardcoreMode, 6);
		// An achievement unlocking index 2 of Difficulty becomes the New unlock popup for Hardcore
		// mode, shown with the black screen full.
		Stats.recentlyCompletedAchievements.Enqueue(new scr_Achievement { unlockable1 = Unlock("Difficulty", 2) });
		scr_Player.Instance.AddMission(false);
		Stats.missions[0].completed = true;
		Stats.recentlyCompletedMissions.Enqueue(Stats.missions[0]);
		Stats.SetStat("CompletionTimeMilliSecond", 3725400);
		// In hardcore the best time comes from the hard stat: 125000 ms reads 0:02:05, not the
		// normal 1:02:05.
		Stats.SetStat("CompletionTimeHardMilliSecond", 125000);

		scr_PostGameOver screen = Open();
		var popup = screen.missionZone.levelPopup;
		StepUntil(() => popup.gameObject.activeSelf);
		Assert.Equal("New unlock", popup.titleLabel.text);
		Assert.Equal("Hardcore mode", popup.nameLabel.text);
		Assert.Equal(1f, scr_PanelManager.Instance.blackScreen.alpha);
		Assert.True(scr_SaveManager.instance.GetBool("DifficultyUnlocked_Aeon_2", false));
		Assert.Equal("0:02:05", screen.performanceZone.bestTimeLabel.text);

		StepUntil(() => screen.ContinueButton.activeSelf);
		Assert.False(popup.gameObject.activeSelf);
		Assert.True(scr_PanelManager.Instance.blackScreen.alpha < 1f);
		Assert.Equal("1 mission completed", screen.missionZone.completedMissionsLabel.text);
		// The mission was not added as hard, so it stays unshown and the circle stays at 0.
		Assert.False(Stats.missions[0].shown);
		Assert.Equal(0, screen.missionZone.levelCircle.currentMissionCount);
		Assert.True(screen.missionZone.unlockedRewardsLabel.gameObject.activeSelf);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void QuitAsksThroughConfirmNoClosesItYesQuits()
	{
		EndRun(Difficulty.NormalMode, 0);
		scr_PanelManager panels = scr_PanelManager.Instance;
		Open();
		GameObject quit = panels.GetPanel("PostGameOver").transform.Find("QuitButton").gameObject;
		// Each click waits out the lock: buttonLockTime at 60 frames per second, plus one frame.
		int lockFrames = Mathf.CeilToInt(panels.buttonLockTime * 60) + 1;

		Click(quit);
		scr_PanelConfirmation confirm = panels.GetPanel("Confirm").GetComponent<scr_PanelConfirmation>();
		Assert.Equal("Do you really want to quit?", confirm.label.text);
		Engine.Step(lockFrames);
		Click(confirm.buttonNo.gameObject);
		Engine.Step();
		Assert.Null(panels.GetPanel("Confirm"));
		Assert.False(Engine.QuitRequested);

		Engine.Step(lockFrames);
		Click(quit);
		confirm = panels.GetPanel("Confirm").GetComponent<scr_PanelConfirmation>();
		Engine.Step(lockFrames);
		Click(confirm.buttonYes.gameObject);
		// After Yes, 61 frames let the black screen reach full and the quit request go out, with
		// the panel removed.
		Engine.Step(61);
		Assert.True(Engine.QuitRequested);
		Assert.Null(panels.GetPanel("PostGameOver"));
		Assert.Equal(1f, panels.blackScreen.alpha);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
