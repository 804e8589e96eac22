using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public static class LoF_AudioUtilities
{
	public static void PlaySFX(LoF_AudioItem sfx, bool flag = false)
	{
	}

	public static void StopSFX(LoF_AudioItem sfx, bool flag)
	{
	}

	public static void PauseAllCurrentSounds(bool pause)
	{
	}

	public static void StopAllCurrentSounds()
	{
	}
}
