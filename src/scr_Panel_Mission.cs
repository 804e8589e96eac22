using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Shows one mission: its text on a mesh that pops in and out, and a stamp once it is complete.
/// </summary>
public class scr_Panel_Mission : MonoBehaviour
{
	public UILabel missionLabel;
	public TweenScale mesh;
	public GameObject completeStamp;
	public GameObject pauseLayout;

	// The look of the pause menu's mission list.
	public void SetForPause()
	{
		pauseLayout.SetActive(true);
	}

	public void Initialize(scr_Mission mission)
	{
		missionLabel.text = Localization.Get("Mission_" + mission.uniqueID);
		completeStamp.SetActive(false);
	}

	public void PopMesh(bool show)
	{
		mesh.Play(show);
	}

	// True until the mesh has shrunk away.
	public bool ShouldFade()
	{
		return mesh.tweenFactor > 0;
	}

	public void PlayComplete()
	{
		completeStamp.SetActive(true);
		LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.missions.resultScreen_MissionCompletedStomp);
	}
}
