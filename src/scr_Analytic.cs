using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Analytic : MonoBehaviour
{
	public static scr_Analytic Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void EndPlaythrough()
	{
	}

	public void FateView(string fateName)
	{
	}

	public void TutoIntroSkip(bool skipped)
	{
	}

	public void TutorialFailsafeTrigger(string failsafeName)
	{
	}

	public void TutorialLastStep(int step)
	{
	}

	public void UnlockMissionReward(CharacterEnum character, int level, scr_Unlock reward, bool hardcore)
	{
	}
}
