/*
 * The avatar's tutorial sounds: one for respawning, one for the end sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_AvatarAudioParameters
{
	public LoF_AudioItem tutorial_Respawn;
	public LoF_AudioItem tutorial_EndSequence;
}
