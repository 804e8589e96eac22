using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// One subtitle line: its text key, shown from posTimeline to deathTimeline (ms into the cinematic).
public class LoF_SubtitleLine : MonoBehaviour
{
	public int posTimeline;
	public int deathTimeline;
	public string localizationKey;
}
