using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioItem
{
	public FMOD.Studio.EventInstance eventInstance;

	public void Load()
	{
	}
}
