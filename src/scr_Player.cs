using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Player : MonoBehaviour
{
	public static scr_Player Instance { get; private set; }
	public int levelNeedingHard;
	public int[] playerLevelsShown;
	public scr_Karma karma;
	public bool dontShowExitTutorial;

	void Awake()
	{
		Instance = this;
	}

	public void AddMission(bool flag)
	{
	}

	public bool AddShownMission(bool hardMissionOnly)
	{
		return default;
	}

	public int GetLevel()
	{
		return default;
	}

	public int GetRealLevel()
	{
		return default;
	}

	public int GetMissionCountToReach(CharacterEnum character, int level)
	{
		return default;
	}

	public scr_Unlock GetPreviousReward()
	{
		return default;
	}

	public void EnableChar(bool enable)
	{
	}
}
