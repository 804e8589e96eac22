/*
 * Tests for video playback through scr_VideoManager: fate videos, the skip panel, focus loss, the
 * intro manager, subtitle timing and the Windows player. StartWorld starts the game and registers
 * a counter on the end-of-video delegate; each test starts with it. _Ended and _Lobby are per-test
 * state, since xUnit builds a new instance for each fact. PlaySubtitled steps a video to its end
 * and checks the subtitle label against the cinematic's subtitle package on every frame.
 */
using System;
using System.Collections.Generic;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class VideoTests
{
	/// <summary>
	/// Counts end-of-video callbacks from the manager current at StartWorld.
	/// </summary>
	int _Ended;
	GameObject _Lobby;

	// The managers, and the lobby as the lobby scene would set it.
	scr_VideoManager StartWorld()
	{
		GameHost.Start();
		_Lobby = new GameObject("Lobby");
		scr_GOList.Instance.lobby = _Lobby;
		scr_VideoManager.Instance.Add_EndVideo_DelegateAction(() => _Ended++);
		return scr_VideoManager.Instance;
	}

	static int Stat(string name)
	{
		return scr_StatsManager.Instance.GetStat(name, achievementPeriod.Global, CharacterEnum.All);
	}

	static scr_Cursor.CursorType Cursor()
	{
		return scr_GOList.Instance.GetCameraScript().cursor.currentType;
	}

	static bool NarrationPaused()
	{
		bool paused;
		// FMOD reports the pause state through an out parameter.
		LoF_AudioManager.Instance.currentNarrative.eventInstance.getPaused(out paused);
		return paused;
	}

	// Steps to the end of the video; each frame the label must show the line of the cinematic's
	// package whose time span holds currentTime. Returns the lines seen.
	static List<string> PlaySubtitled(scr_VideoManager vm, Cinematics cinematic)
	{
		scr_SubtitlesManager sub = vm.subManager;
		LoF_SubtitlePackage package = sub.subsPackages.Find(p => p.cinematicID == cinematic);
		List<string> seen = new List<string>();
		// The 400-step cap makes a video that never ends fail the assert below instead of looping
		// forever.
		for (int i = 0; i < 400 && vm.isPlaying; i++)
		{
			Engine.Step();
			// Spans are half-open: a line starting at 1.0 and dying at 2.5 shows at 1.0 and is
			// gone at 2.5. With no package, the label must stay empty.
			LoF_SubtitleLine line = package == null ? null : package.lines.Find(l => l.posTimeline <= sub.currentTime && sub.currentTime < l.deathTimeline);
			string expected = line ? Localization.Get(line.localizationKey) : "";
			Assert.Equal(expected, sub.subsLabel.text);
			if (line && !seen.Contains(expected))
				seen.Add(expected);
			if (line && sub.underSubSprite.gameObject.activeSelf)
				Assert.Equal((int)sub.subsLabel.printedSize.x + sub.sideBuffer, sub.underSubSprite.width);
		}
		Assert.False(vm.isPlaying);
		return seen;
	}

	[Fact]
	public void FateVideoPlaysToItsEndWithSubtitlesAndIsRecordedOnce()
	{
		scr_VideoManager vm = StartWorld();
		scr_PanelManager.Instance.blackSlider.ShowSlider(true);
		FateData background = FateManager.Instance.GetCharacterBackground(CharacterEnum.Aeon);
		int fateEnded = 0;
		Action onEnd = null;
		// The handler removes itself, so it runs once; fateEnded stays 1 after the later replays.
		onEnd = () => { fateEnded++; vm.Remove_EndVideo_DelegateAction(onEnd); };

		scr_GameManager.Instance.StartCoroutine(scr_FateVideoManager.Instance.PlayFate(background.videoIndex, 0.5f, onEnd));
		// The 0.5-second delay keeps the video stopped for 29 steps; it is playing by step 31.
		Engine.Step(29);
		Assert.False(vm.isPlaying);
		Engine.Step(2);
		Assert.True(vm.isPlaying);
		Assert.False(_Lobby.activeSelf);
		Assert.False(scr_PanelManager.Instance.blackSlider.isShown);
		Assert.Equal(scr_Cursor.CursorType.Hidden, Cursor());
		Assert.Equal("Aeon_BG.mp4", vm.player.videoPlayerIOS.GetComponent<monoflow.MPMP>().videoPath);
		Engine.Step(10);
		Assert.True(vm.subManager.currentTime > 0);
		// The subtitle clock follows the narration's position.
		Assert.Equal(LoF_AudioManager.Instance.GetCurrentNarrativeTimePos(), vm.subManager.currentTime);

		List<string> seen = PlaySubtitled(vm, Cinematics.AeonBG2);
		Assert.Equal(new[] { "Aeon's background, first line", "Aeon's background, second line" }, seen);
		Assert.Equal(1, fateEnded);
		Assert.Equal(1, _Ended);
		Assert.True(scr_SaveManager.instance.GetBool("AeonBG", false));
		Assert.Equal(1, Stat("BackgroundViewed"));
		Assert.True(_Lobby.activeSelf);
		Assert.True(scr_PanelManager.Instance.blackSlider.isShown);
		Assert.Null(LoF_AudioManager.Instance.currentNarrative);
		Engine.Step();
		Assert.Equal(0f, vm.blackPanel.alpha);
		Assert.Equal(scr_Cursor.CursorType.Reset, Cursor());

		// A fate counts for its character and in the total, once however often it is watched.
		for (int i = 0; i < 2; i++)
		{
			// Index 4 plays the AeonFates2 cinematic; replaying it must not count a second time.
			vm.PlayVideoByindex(true, 4);
			PlaySubtitled(vm, Cinematics.AeonFates2);
		}
		// One end for the background video and two for the fate replays.
		Assert.Equal(3, _Ended);
		Assert.Equal(1, fateEnded);
		Assert.True(scr_SaveManager.instance.GetBool("Aeon1", false));
		Assert.Equal(1, Stat("FateViewed_Aeon"));
		Assert.Equal(1, Stat("SteamStats_TotalFateViewed"));
		Assert.Equal(1, Stat("BackgroundViewed"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void FocusLossAndTheSkipPanelPauseCancelResumesConfirmSkipsUnrecorded()
	{
		scr_VideoManager vm = StartWorld();
		vm.PlayVideoByindex(true, 4);
		// While the video loads there is no skipping: no button, and Escape opens no panel.
		Assert.False(vm.skipButton.gameObject.activeSelf);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(vm.skipVideoPanel.gameObject.activeSelf);
		Engine.Step(4);
		Assert.True(vm.skipButton.gameObject.activeSelf);

		Engine.Focus(false);
		Assert.True(NarrationPaused());
		// Unpaused, index 4 ends within about 180 steps, as the replay below shows. Still playing
		// after 200 means playback held while focus was lost.
		Engine.Step(200);
		Assert.True(vm.isPlaying);
		Engine.Focus(true);
		Assert.False(NarrationPaused());

		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(vm.skipVideoPanel.gameObject.activeSelf);
		Assert.False(vm.skipButton.gameObject.activeSelf);
		Assert.True(NarrationPaused());
		Assert.Equal(scr_Cursor.CursorType.Reset, Cursor());
		Engine.Step(200);
		Assert.True(vm.isPlaying);

		// Cancel closes the panel, brings back the skip button, resumes narration and hides the
		// cursor again.
		Engine.PressAction("Cancel");
		Engine.Step();
		Assert.False(vm.skipVideoPanel.gameObject.activeSelf);
		Assert.True(vm.skipButton.gameObject.activeSelf);
		Assert.False(NarrationPaused());
		Assert.Equal(scr_Cursor.CursorType.Hidden, Cursor());

		EventDelegate.Execute(vm.skipButton.onClick);
		Assert.True(vm.skipVideoPanel.gameObject.activeSelf);
		// Confirming ends the video and returns the lobby, but saves no flag and counts no view.
		EventDelegate.Execute(vm.skipVideoPanel.transform.Find("confirmSkip").GetComponent<UIButton>().onClick);
		Engine.Step(30);
		Assert.False(vm.isPlaying);
		Assert.True(vm.HasBeenSkipped);
		Assert.Equal(1, _Ended);
		Assert.True(_Lobby.activeSelf);
		Assert.False(scr_SaveManager.instance.GetBool("Aeon1", false));
		Assert.Equal(0, Stat("FateViewed_Aeon"));

		// Replayed, its narration (paused when skipped) runs again, and the natural end is recorded.
		vm.PlayVideoByindex(true, 4);
		// After 30 steps, the narration has moved past its start, and it ends within 150 more.
		Engine.Step(30);
		Assert.True(LoF_AudioManager.Instance.GetCurrentNarrativeTimePos() > 0);
		Engine.Step(150);
		Assert.Equal(2, _Ended);
		Assert.Equal(1, Stat("FateViewed_Aeon"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void IntroManagerPlaysOnlyTheVideoAndItsLogoSound()
	{
		StartWorld();
		scr_PanelManager.Instance.blackSlider.ShowSlider(true);
		// The instantiated intro manager becomes scr_VideoManager.Instance, so the counter is
		// registered on it again.
		UnityEngine.Object.Instantiate(Resources.Load("IntroVideoManager"));
		scr_VideoManager intro = scr_VideoManager.Instance;
		intro.Add_EndVideo_DelegateAction(() => _Ended++);
		Engine.Step();

		intro.PlayVideoByindex(false, 0);
		Engine.Step(5);
		Assert.True(intro.isPlaying);
		// The intro leaves the lobby, black slider and cursor as they were and starts no
		// narration; only its logo sound plays.
		Assert.True(_Lobby.activeSelf);
		Assert.True(scr_PanelManager.Instance.blackSlider.isShown);
		Assert.Equal(scr_Cursor.CursorType.Reset, Cursor());
		Assert.Null(LoF_AudioManager.Instance.currentNarrative);
		FMOD.Studio.PLAYBACK_STATE state;
		intro.mireDexLogo.eventInstance.getPlaybackState(out state);
		Assert.Equal(FMOD.Studio.PLAYBACK_STATE.PLAYING, state);

		Engine.Step(150);
		Assert.False(intro.isPlaying);
		Assert.Equal(1, _Ended);
		Assert.True(_Lobby.activeSelf);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void DebugButtonPlaysItsVideoAndSubtitlesRunOnTheInternalTimerWithoutNarration()
	{
		scr_VideoManager vm = StartWorld();
		LoF_AudioItem narration = LoF_AudioManager.Instance.cinematicsAudio.AeonFates.aeonBG;
		// Without narration, GetCurrentNarrativeTimePos gives -1, and both subtitle lines must
		// still show on the manager's own timer.
		LoF_AudioManager.Instance.cinematicsAudio.AeonFates.aeonBG = null;
		vm.subManager.PlayVideo1(new GameObject("2"));
		Engine.Step(3);
		Assert.Equal(-1, LoF_AudioManager.Instance.GetCurrentNarrativeTimePos());
		Assert.Equal(2, PlaySubtitled(vm, Cinematics.AeonBG2).Count);
		Assert.Equal(1, Stat("BackgroundViewed"));

		// A single line lasts its given 0.5 seconds: it shows at once and is cleared, along with
		// its backdrop, within 31 steps.
		vm.subManager.StartSingleLine("Subtitles_AeonBG2_1", 0.5f);
		Assert.Equal("Aeon's background, first line", vm.subManager.subsLabel.text);
		Assert.True(vm.subManager.underSubSprite.gameObject.activeSelf);
		Engine.Step(31);
		Assert.Equal("", vm.subManager.subsLabel.text);
		Assert.False(vm.subManager.underSubSprite.gameObject.activeSelf);

		// The next package follows its narration again, paused or not.
		LoF_AudioManager.Instance.cinematicsAudio.AeonFates.aeonBG = narration;
		// Losing focus after 10 steps must not decouple the subtitle clock from the narration
		// position.
		vm.PlayVideoByindex(true, 2);
		Engine.Step(10);
		Engine.Focus(false);
		Engine.Step(30);
		Assert.Equal(LoF_AudioManager.Instance.GetCurrentNarrativeTimePos(), vm.subManager.currentTime);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void WindowsPlayerPlaysAMovieToItsCompletionAndUnloadsOnDestroy()
	{
		StartWorld();
		GameObject go = UnityEngine.Object.Instantiate(scr_VideoManager.Instance.player.videoPlayerPC);
		go.SetActive(true);
		scr_VideoPlayerWindows pc = go.GetComponent<scr_VideoPlayerWindows>();
		int completed = 0;
		pc.OnPlaybackCompleted += () => completed++;

		Assert.True(pc.LoadMovie(2));
		Assert.Equal("Aeon_BG", pc.OutputTexture.name);
		pc.Play();
		// The movie loaded at index 2 completes between steps 118 and 122, and the event fires
		// only once.
		Engine.Step(118);
		Assert.Equal(0, completed);
		Engine.Step(4);
		Assert.Equal(1, completed);
		Assert.False(pc.MovieInstance.IsPlaying);
		Engine.Step(10);
		Assert.Equal(1, completed);

		// Destroying the object with a movie loaded must unload it, leaving MovieInstance null.
		Assert.True(pc.LoadMovie("Intro"));
		UnityEngine.Object.Destroy(go);
		Engine.Step();
		Assert.Null(pc.MovieInstance);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void BadVideoIndicesAndNamesAreLogged()
	{
		scr_VideoManager vm = StartWorld();
		vm.PlayVideoByindex(true, 29);
		Engine.Step(5);
		Assert.Contains("Error: Trying to play inexistant video : 29", Engine.Logs);
		Assert.False(vm.isPlaying);
		Assert.True(_Lobby.activeSelf);
		Assert.Equal(scr_Cursor.CursorType.Reset, Cursor());

		scr_VideoPlayerWindows pc = vm.player.videoPlayerPC.GetComponent<scr_VideoPlayerWindows>();
		// Out-of-range indices, index 3 and an empty name each return false, load nothing and log
		// their own error.
		Assert.False(pc.LoadMovie(-1));
		Assert.False(pc.LoadMovie(29));
		Assert.False(pc.LoadMovie(3));
		Assert.False(pc.LoadMovie(""));
		Assert.Null(pc.MovieInstance);
		Assert.Contains("Error: [AVProWindowsMedia] No Video at index -1", Engine.Logs);
		Assert.Contains("Error: [AVProWindowsMedia] No Video at index 29", Engine.Logs);
		Assert.Contains("Error: [AVProWindowsMedia] No Video at index 3", Engine.Logs);
		Assert.Contains("Error: [AVProWindowsMedia] Missing video name", Engine.Logs);
	}
}
