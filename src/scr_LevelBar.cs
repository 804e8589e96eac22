using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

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
		currentMissionCount = ShownMissions();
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
		int target = ShownMissions();
		int level = LevelOf(currentMissionCount);
		while (currentMissionCount < target)
		{
			yield return Wait(missionStepTime);
			currentMissionCount++;
			missionCountLabel.text = currentMissionCount.ToString();

			for (; level < LevelOf(currentMissionCount); level++)
			{
				scr_Unlock reward = level < player.rewards.Count ? player.rewards[level] : null;
				if (reward == null)
					continue;
				LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.missions.popup_reward);
				popup.SetRewardDetails(transform, Localization.Get("Unlock_" + reward.TypeName + "_" + reward.selectedIndex + "_Name"),
					Localization.Get("ResultScreen_UnlockTitleReward"), _Screen.missionZone.rewardsAtlas, reward.TypeName);
				popup.RevealNewRewards();
				yield return Wait(popup.totalPopupTime);
				popup.HideLastReward();
				yield return Wait(lvlUpAfterDelay);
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

	IEnumerator Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Time.unscaledDeltaTime)
			yield return null;
	}

	static int ShownMissions()
	{
		return scr_StatsManager.Instance.missions.FindAll(m => m.shown).Count;
	}

	// The level that a count of missions makes, by the player's missions-per-level table.
	static int LevelOf(int missionCount)
	{
		int[] table = scr_Player.Instance.missionsPerLevel;
		int level = 0;
		while (level < table.Length && missionCount >= table[level])
			missionCount -= table[level++];
		return level;
	}
}
