/*
 * Menu and interface sound effects: card shuffle, back, start and special buttons, pause and new
 * record, plus a nested mission bank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioUISFX
{
	public LoF_AudioItem cardShuffle;
	public LoF_AudioItem menuBack;
	public LoF_AudioItem menuGameStartButton;
	public LoF_AudioItem menuSpecialButtonClick;
	public LoF_AudioItem pause;
	public LoF_AudioItem resultScreen_NewRecord;
	public LoF_AudioMissionsSFX missions;
}
