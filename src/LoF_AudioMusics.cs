/*
 * The music bank; only the splash music is defined.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioMusics
{
	public LoF_AudioItem splashMusic;
}
