using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// The popup that shows one unlocked reward (title and name) over the results screen.
public class scr_LevelPopup : MonoBehaviour
{
	public float totalPopupTime = 1.5f;
	public UILabel titleLabel;
	public UILabel nameLabel;

	// Places the popup at the source and fills its texts (atlas and sprite: the art is not drawn here).
	public void SetRewardDetails(Transform sourceTr, string rewardName, string rewardTitle, UIAtlas atlas, string spriteName)
	{
		transform.position = sourceTr.position;
		titleLabel.text = rewardTitle;
		nameLabel.text = rewardName;
	}

	public void RevealNewRewards()
	{
		gameObject.SetActive(true);
	}

	public void HideLastReward()
	{
		gameObject.SetActive(false);
	}
}
