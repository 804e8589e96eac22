/*
 * Tests for the tutorial loading panel and the tutorial mission popup, run frame by frame through
 * Engine.Step. OpenLoading and FramesFromLoadToContinue measure the gap between the Tutorial scene
 * finishing loading and the tap-to-continue panel appearing. The first fact checks the whole path:
 * label, continue prompt, tap, fade-out, controls tutorial unlocked. The mission facts check that
 * the popup runs only during the cards tutorial.
 */
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class TutoLoadingTests
{
	static scr_Panel_TutoLoading OpenLoading(float minimumLoadingTime)
	{
		scr_TitleScreen.GotoTutorial();
		scr_Panel_TutoLoading loading = scr_PanelManager.Instance.GetPanel("StartTutoLoading").GetComponent<scr_Panel_TutoLoading>();
		loading.minimumLoadingTime = minimumLoadingTime;
		return loading;
	}

	static int FramesFromLoadToContinue(scr_Panel_TutoLoading loading)
	{
		// Clearing first means a Tutorial entry left from an earlier load cannot end the wait at
		// once; counting then starts only once this load is done.
		Engine.LoadedScenes.Clear();
		while (!Engine.LoadedScenes.Contains("Tutorial"))
			Engine.Step();
		int frames = 0;
		for (; !loading.waitForTapPanel.gameObject.activeSelf; frames++)
			Engine.Step();
		return frames;
	}

	[Fact]
	public void LoadingWaitsForATapThenLetsTheControlsTutorialStart()
	{
		GameHost.Start();
		scr_TutorialManager tutorial = new GameObject("TutorialManager").AddComponent<scr_TutorialManager>();
		tutorial.SetSkipToCardTuto();
		scr_Panel_TutoLoading loading = OpenLoading(2);
		Engine.Step();
		Assert.True(loading.loadingLabel.gameObject.activeSelf);

		// A 2-second minimum shows up as about 120 steps after the load, give or take a step or
		// two.
		Assert.InRange(FramesFromLoadToContinue(loading), 119, 122);
		Assert.False(loading.loadingLabel.gameObject.activeSelf);
		Assert.True(scr_GOList.Instance.GetCurrentAvatarScript().GetOnPauseControls());

		// With time scale at zero, the asserts below still require the fade and the unlock to
		// progress.
		Time.timeScale = 0;
		EventDelegate.Execute(loading.waitForTapPanel.GetComponentInChildren<UIButton>().onClick);
		Engine.Step(15);
		// About halfway through the fade: partly transparent after 15 steps, and done by 31.
		Assert.InRange(loading.mainPanel.alpha, 0.4f, 0.6f);
		Assert.False(tutorial.canStartControlsTutorial);
		Engine.Step(16);
		Assert.True(tutorial.canStartControlsTutorial);
		Assert.Null(scr_PanelManager.Instance.GetPanel("StartTutoLoading"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void ContinueWaitsForALoadLongerThanTheMinimumTime()
	{
		GameHost.Start();
		// With no minimum time, continue follows the load within one or two steps.
		Assert.InRange(FramesFromLoadToContinue(OpenLoading(0)), 1, 2);
	}

	[Fact]
	public void MissionPopupShowsTheFirstMissionCompletedThenCloses()
	{
		GameHost.Start();
		scr_GameManager.Instance.inTutorial = InTutorialEnum.CardsTutorial;
		scr_Panel_Mission panel = scr_PanelManager.Instance.AddPanel("TutoMission", true).GetComponent<scr_Panel_TutoMission>().missionPanel;
		Engine.Step();
		Assert.True(scr_StatsManager.Instance.missions.Find(m => m.uniqueID == 1).selected);
		Assert.True(panel.pauseLayout.activeSelf);
		Assert.Equal(Localization.Get("Mission_1"), panel.missionLabel.text);

		// The stamp must appear between the 28th and 31st step, with its stomp sound.
		Engine.Step(28);
		Assert.Equal(Vector3.one, panel.mesh.transform.localScale);
		Assert.False(panel.completeStamp.activeSelf);
		Engine.Step(3);
		Assert.True(panel.completeStamp.activeSelf);
		Assert.Contains(LoF_AudioManager.Instance.uiSFX.missions.resultScreen_MissionCompletedStomp, LoF_AudioUtilities.currentSounds);

		// The popup stays for at least 180 more steps, then is gone within 20.
		Engine.Step(180);
		Assert.NotNull(scr_PanelManager.Instance.GetPanel("TutoMission"));
		Engine.Step(20);
		Assert.Null(scr_PanelManager.Instance.GetPanel("TutoMission"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void MissionPopupClosesAtOnceOutsideTheCardsTutorial()
	{
		GameHost.Start();
		scr_PanelManager.Instance.AddPanel("TutoMission", true);
		Engine.Step();
		Assert.Null(scr_PanelManager.Instance.GetPanel("TutoMission"));
		// Outside the cards tutorial the popup closes without selecting any mission.
		Assert.Empty(scr_StatsManager.Instance.missions);
	}
}
