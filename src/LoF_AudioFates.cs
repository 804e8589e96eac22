/*
 * One character's narration bank: a background item and five fates items, loaded together by the
 * cinematics bank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioFates
{
	public LoF_AudioItem bg;
	public LoF_AudioItem fates1;
	public LoF_AudioItem fates2;
	public LoF_AudioItem fates3;
	public LoF_AudioItem fates4;
	public LoF_AudioItem fates5;
}
