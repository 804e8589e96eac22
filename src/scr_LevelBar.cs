using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;
using Norvinex.Tools;

// The level circle: the count of missions shown to the player, counted up on the results screen
// with a popup for the reward of each level gained.
public class scr_LevelBar : MonoBehaviour
{
	public int currentMissionCount;
	public bool revealingDone;
	public bool isRevealingRewards;
	public float lvlUpAfterDelay = 0.5f;
	public float missionStepTime = 0.2f;
	public UILabel missionCountLabel;
	public GameObject overdraw;

	scr_PostGameOver _Screen;

	public void SetForResultScreen(scr_PostGameOver screen)
	{
		_Screen = screen;
	}

	// Shows the missions counted so far, at once; the player's missions serve every character.
	public void SwitchCharacter(CharacterEnum character, bool animate)
	{
		currentMissionCount = scr_Player.Instance.CountMissions(m => m.shown);
		missionCountLabel.text = currentMissionCount.ToString();
	}

	public void RevealNewRewards(scr_LevelPopup popup)
	{
		isRevealingRewards = true;
		overdraw.SetActive(true);
		StartCoroutine(RevealRoutine(popup));
	}

	// Counts up to the missions shown now, one every missionStepTime; each level reached pops its
	// reward. Ends with the rewards label and revealingDone.
	IEnumerator RevealRoutine(scr_LevelPopup popup)
	{
		scr_Player player = scr_Player.Instance;
		int target = player.CountMissions(m => m.shown);
		int level = player.LevelOf(currentMissionCount);
		while (currentMissionCount < target)
		{
			yield return Utils.WaitForSecondsUnscaled(missionStepTime);
			currentMissionCount++;
			missionCountLabel.text = currentMissionCount.ToString();

			for (; level < player.LevelOf(currentMissionCount); level++)
			{
				scr_Unlock reward = level < player.rewards.Count ? player.rewards[level] : null;
				if (reward == null)
					continue;
				LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.missions.popup_reward);
				popup.SetRewardDetails(transform, Localization.Get("Unlock_" + reward.TypeName + "_" + reward.selectedIndex + "_Name"),
					Localization.Get("ResultScreen_UnlockTitleReward"), _Screen.missionZone.rewardsAtlas, reward.TypeName);
				popup.RevealNewRewards();
				yield return Utils.WaitForSecondsUnscaled(popup.totalPopupTime);
				popup.HideLastReward();
				yield return Utils.WaitForSecondsUnscaled(lvlUpAfterDelay);
			}
		}
		_Screen.PopRewardLabel();
		isRevealingRewards = false;
		revealingDone = true;
	}

	public void HideOverdraw()
	{
		overdraw.SetActive(false);
	}
}
