using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public static class LoF_AudioUtilities
{
	// The sound items started by PlaySFX and not stopped since.
	public static readonly List<LoF_AudioItem> currentSounds = new List<LoF_AudioItem>();

	// flag: no caller gives it a different meaning; it changes nothing.
	public static void PlaySFX(LoF_AudioItem sfx, bool flag = false)
	{
		if (sfx == null)
		{
			return;
		}
		sfx.Load();
		sfx.eventInstance.start();
		if (!currentSounds.Contains(sfx))
		{
			currentSounds.Add(sfx);
		}
	}

	// flag: every caller passes false; it changes nothing.
	public static void StopSFX(LoF_AudioItem sfx, bool flag)
	{
		if (sfx != null && sfx.eventInstance != null)
		{
			sfx.eventInstance.stop();
			currentSounds.Remove(sfx);
		}
	}

	public static void PauseAllCurrentSounds(bool pause)
	{
		foreach (LoF_AudioItem sfx in currentSounds)
		{
			sfx.eventInstance.setPaused(pause);
		}
	}

	public static void StopAllCurrentSounds()
	{
		foreach (LoF_AudioItem sfx in currentSounds)
		{
			sfx.eventInstance.stop();
		}
		currentSounds.Clear();
	}
}
