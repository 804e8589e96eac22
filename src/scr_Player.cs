using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// The player's progression: its missions are the stats manager's; completed missions make levels.
public class scr_Player : MonoBehaviour
{
	public static scr_Player Instance { get; private set; }
	// Missions needed to pass each level, one table for every character.
	public int[] missionsPerLevel = { 1, 2, 3, 3, 3, 3, 3, 4, 4, 4 };
	// uniqueIDs of the hard missions.
	public int[] hardMissions = new int[0];
	// The reward of reaching level 1, 2, ...
	public List<scr_Unlock> rewards = new List<scr_Unlock>();
	public int levelNeedingHard;
	public scr_Karma karma = new scr_Karma();
	public bool dontShowExitTutorial;

	// One epoch in this fragment: index 0 is its shown level.
	public int[] playerLevelsShown { get { return new int[] { GetLevel() }; } }

	void Awake()
	{
		Instance = this;
	}

	// Adds the next mission (uniqueID from 1, rank = its level in the table), selected if asked.
	public void AddMission(bool select)
	{
		List<scr_Mission> missions = scr_StatsManager.Instance.missions;
		int index = missions.Count;
		if (LevelOf(index) >= missionsPerLevel.Length)
			return;
		scr_Mission mission = new scr_Mission { uniqueID = index + 1, rank = LevelOf(index) };
		mission.hard = System.Array.IndexOf(hardMissions, mission.uniqueID) >= 0;
		mission.SetSelected(select);
		missions.Add(mission);
	}

	// Counts one completed mission (a hard one with hardMissionOnly) as shown.
	public bool AddShownMission(bool hardMissionOnly)
	{
		scr_Mission mission = scr_StatsManager.Instance.missions.Find(m => m.completed && !m.shown && (m.hard || !hardMissionOnly));
		if (mission == null)
			return false;
		mission.shown = true;
		return true;
	}

	public int GetLevel()
	{
		return LevelOf(CountMissions(m => m.shown));
	}

	public int GetRealLevel()
	{
		return LevelOf(CountMissions(m => m.completed));
	}

	// Completed missions still needed to pass the level; 0 or less past the last level.
	public int GetMissionCountToReach(CharacterEnum character, int level)
	{
		int needed = 0;
		for (int i = 0; i <= level && i < missionsPerLevel.Length; i++)
			needed += missionsPerLevel[i];
		return needed - CountMissions(m => m.completed);
	}

	public scr_Unlock GetPreviousReward()
	{
		int index = GetLevel() - 1;
		return index >= 0 && index < rewards.Count ? rewards[index] : null;
	}

	public void EnableChar(bool enable)
	{
		scr_GOList.Instance.GetCurrentAvatarScript().gameObject.SetActive(enable);
	}

	public int CountMissions(System.Predicate<scr_Mission> match)
	{
		return scr_StatsManager.Instance.missions.FindAll(match).Count;
	}

	// The level that a count of missions makes.
	public int LevelOf(int missionCount)
	{
		int level = 0;
		while (level < missionsPerLevel.Length && missionCount >= missionsPerLevel[level])
			missionCount -= missionsPerLevel[level++];
		return level;
	}
}
