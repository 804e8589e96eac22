using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_LevelPopup : MonoBehaviour
{
	public float totalPopupTime;

	public void SetRewardDetails(Transform sourceTr, string rewardName, string rewardTitle, UIAtlas atlas, string spriteName)
	{
	}

	public void RevealNewRewards()
	{
	}

	public void HideLastReward()
	{
	}
}
