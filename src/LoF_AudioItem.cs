/*
 * An FMOD event path and its instance; Load makes a new instance only when none is held or the
 * held one is invalid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioItem
{
	// FMOD event path.
	public string eventPath;
	public FMOD.Studio.EventInstance eventInstance;

	public void Load()
	{
		if (eventInstance == null || !eventInstance.isValid())
		{
			eventInstance = FMODUnity.RuntimeManager.CreateInstance(eventPath);
		}
	}
}
