using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_StatsManager : MonoBehaviour
{
	public static scr_StatsManager Instance { get; private set; }
	public bool currentTimeNewRecord;
	public float lastPlaythroughTime;
	public int lastPlaythroughTotalKills;
	public int lastPlaythroughTotalLastHits;
	public List<scr_Mission> missions;
	public Queue<scr_Achievement> recentlyCompletedAchievements;
	public Queue<scr_Mission> recentlyCompletedMissions;

	void Awake()
	{
		Instance = this;
	}

	public void AddStat(string statName, int amount)
	{
	}

	public int GetStat(string statName, achievementPeriod period, CharacterEnum character)
	{
		return default;
	}

	public void SetStat(string statName, int value, StatOverride mode = StatOverride.Min)
	{
	}

	public void SaveAchievements()
	{
	}
}
