using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_LevelBar : MonoBehaviour
{
	public int currentMissionCount;
	public bool revealingDone;
	public bool isRevealingRewards;
	public float lvlUpAfterDelay;

	public void SetForResultScreen(scr_PostGameOver screen)
	{
	}

	public void SwitchCharacter(CharacterEnum character, bool flag)
	{
	}

	public void RevealNewRewards(scr_LevelPopup popup)
	{
	}

	public void HideOverdraw()
	{
	}
}
