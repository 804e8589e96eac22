using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using LoF;

public class scr_StatsManager : MonoBehaviour
{
	public static scr_StatsManager Instance { get; private set; }
	public bool currentTimeNewRecord;
	public float lastPlaythroughTime;
	public int lastPlaythroughTotalKills;
	public int lastPlaythroughTotalLastHits;
	public List<scr_Mission> missions = new List<scr_Mission>();
	public Queue<scr_Achievement> recentlyCompletedAchievements = new Queue<scr_Achievement>();
	public Queue<scr_Mission> recentlyCompletedMissions = new Queue<scr_Mission>();
	// What GetStat gives for a stat never set (else 0); 6039999 ms, shown 99:99.999, is "no completed time".
	public List<string> defaultStatNames = new List<string> { "CompletionTimeMilliSecond", "CompletionTimeHardMilliSecond" };
	public List<int> defaultStatValues = new List<int> { 6039999, 6039999 };

	static readonly achievementPeriod[] s_Periods = { achievementPeriod.Global, achievementPeriod.Playthrough };
	// Keys "name|period|character"; each write goes to the current character and to CharacterEnum.All.
	JSONObject _Stats;

	JSONObject Stats
	{
		get
		{
			if (_Stats == null)
			{
				_Stats = scr_SaveManager.instance.GetJson("Stats") ?? new JSONObject();
			}
			return _Stats;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	static string Key(string statName, achievementPeriod period, CharacterEnum character)
	{
		return statName + "|" + period + "|" + character;
	}

	List<string> Keys(string statName)
	{
		CharacterEnum character = scr_GOList.Instance.currentCharacter;
		List<string> keys = new List<string>();
		foreach (achievementPeriod period in s_Periods)
		{
			keys.Add(Key(statName, period, CharacterEnum.All));
			if (character != CharacterEnum.All)
			{
				keys.Add(Key(statName, period, character));
			}
		}
		return keys;
	}

	public void AddStat(string statName, int amount)
	{
		foreach (string key in Keys(statName))
		{
			JSONValue old = Stats[key];
			Stats[key] = (old != null ? old.Number : 0) + amount;
		}
	}

	public int GetStat(string statName, achievementPeriod period, CharacterEnum character)
	{
		JSONValue value = Stats[Key(statName, period, character)];
		if (value != null)
		{
			return (int)value.Number;
		}
		int i = defaultStatNames.IndexOf(statName);
		return i >= 0 ? defaultStatValues[i] : 0;
	}

	// None replaces the value; Min keeps the smaller one (an unset stat takes the value).
	public void SetStat(string statName, int value, StatOverride mode = StatOverride.None)
	{
		foreach (string key in Keys(statName))
		{
			JSONValue old = Stats[key];
			if (mode == StatOverride.None || old == null || value < old.Number)
			{
				Stats[key] = value;
			}
		}
	}

	public void SaveAchievements()
	{
		scr_SaveManager.instance.SetJson("Stats", Stats);
		scr_SaveManager.instance.SaveCurrentState();
	}
}
