/*
 * Mission sound effects: the reward popup and the result screen's completion stomp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioMissionsSFX
{
	public LoF_AudioItem popup_reward;
	public LoF_AudioItem resultScreen_MissionCompletedStomp;
}
