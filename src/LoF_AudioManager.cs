/*
 * Keeps one current music and one current narrative as FMOD event instances. Playing either stops
 * the previous one of its kind, then loads, unpauses and starts the new one. Pause, resume and
 * stop act only on the current item and do nothing when there is none. Instance is set in Awake,
 * which also empties the shared sound-effect list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class LoF_AudioManager : MonoBehaviour
{
	public static LoF_AudioManager Instance { get; private set; }
	public LoF_AudioUISFX uiSFX;
	public LoF_AudioMusics musics;
	public LoF_AudioCinematics cinematicsAudio;
	/// <summary>
	/// The list starts with one empty item, so index 0 is valid; an index past the end makes
	/// Play_TutorialMusic throw.
	/// </summary>
	public List<LoF_AudioItem> tutorialMusics = new List<LoF_AudioItem> { new LoF_AudioItem() };
	// What plays now (null when nothing).
	public LoF_AudioItem currentMusic { get; private set; }
	public LoF_AudioItem currentNarrative { get; private set; }

	void Awake()
	{
		Instance = this;
		// The sound list is static, so a new manager forgets the sounds started before it.
		LoF_AudioUtilities.currentSounds.Clear();
	}

	// Plays from the start, also an item left paused when it was stopped (a skipped cinematic).
	static void Launch(LoF_AudioItem item)
	{
		item.Load();
		item.eventInstance.setPaused(false);
		item.eventInstance.start();
	}

	public void Play_Music(LoF_AudioItem music)
	{
		// Stopping first keeps one music at a time, and passing null only stops the music.
		StopAllMusic();
		if (music != null)
		{
			Launch(music);
			currentMusic = music;
		}
	}

	public void Play_TutorialMusic(int index)
	{
		Play_Music(tutorialMusics[index]);
	}

	public void Pause_CurrentMusic()
	{
		if (currentMusic != null)
		{
			currentMusic.eventInstance.setPaused(true);
		}
	}

	public void Resume_CurrentMusic()
	{
		if (currentMusic != null)
		{
			currentMusic.eventInstance.setPaused(false);
		}
	}

	public void StopAllMusic()
	{
		if (currentMusic != null)
		{
			currentMusic.eventInstance.stop();
			// Once this is cleared, pause and resume do nothing until the next Play_Music.
			currentMusic = null;
		}
	}

	public void LoadNarrative()
	{
		if (cinematicsAudio != null)
		{
			cinematicsAudio.Load();
		}
	}

	public void Play_Narrative(LoF_AudioItem narrative)
	{
		StopCurrentNarrative();
		if (narrative != null)
		{
			Launch(narrative);
			currentNarrative = narrative;
		}
	}

	public void PauseCurrentNarrative(bool pause)
	{
		if (currentNarrative != null)
		{
			currentNarrative.eventInstance.setPaused(pause);
		}
	}

	public void StopCurrentNarrative()
	{
		if (currentNarrative != null)
		{
			currentNarrative.eventInstance.stop();
			currentNarrative = null;
		}
	}

	// Timeline position of the current narration in milliseconds; -1 when none plays.
	public int GetCurrentNarrativeTimePos()
	{
		if (currentNarrative == null)
		{
			return -1;
		}
		int position;
		currentNarrative.eventInstance.getTimelinePosition(out position);
		return position;
	}
}
