/*
 * Aeon's narration bank: a background item and fates two to six, with no fates one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioAeonFates
{
	public LoF_AudioItem aeonBG;
	public LoF_AudioItem fates2;
	public LoF_AudioItem fates3;
	public LoF_AudioItem fates4;
	public LoF_AudioItem fates5;
	public LoF_AudioItem fates6;
}
