using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// The subtitles of one cinematic: an object of the subtitle manager's package list.
public class LoF_SubtitlePackage : MonoBehaviour
{
	public Cinematics cinematicID;
	// In show order.
	public List<LoF_SubtitleLine> lines;
}
