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

	void Awake()
	{
		Instance = this;
	}

	public void Play_Music(LoF_AudioItem music)
	{
	}

	public void Play_TutorialMusic(int index)
	{
	}

	public void Pause_CurrentMusic()
	{
	}

	public void Resume_CurrentMusic()
	{
	}

	public void StopAllMusic()
	{
	}

	public void LoadNarrative()
	{
	}

	public void Play_Narrative(LoF_AudioItem narrative)
	{
	}

	public void PauseCurrentNarrative(bool pause)
	{
	}

	public void StopCurrentNarrative()
	{
	}

	public int GetCurrentNarrativeTimePos()
	{
		return default;
	}
}
