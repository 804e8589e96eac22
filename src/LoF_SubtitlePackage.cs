using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_SubtitlePackage
{
	public Cinematics cinematicID;
	public List<LoF_SubtitleLine> lines;
}
