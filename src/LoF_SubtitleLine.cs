using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_SubtitleLine
{
	public int posTimeline;
	public int deathTimeline;
	public string localizationKey;
}
