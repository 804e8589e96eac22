using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_CardPowerManager : MonoBehaviour
{
	public static scr_CardPowerManager instance { get; private set; }
	public int powersPerLevel = 1;

	void Awake()
	{
		instance = this;
	}

	// Puts a power in powersPerLevel combat rooms of the table, drawn among those without the boss rune.
	public void ConfigureForNewLevel(scr_CardTable table)
	{
		List<scr_Card> candidates = table.cards.FindAll(c => c.config.roomType == roomTypeEnum.Combat && !c.config.containBossRune);
		for (int i = 0; i < powersPerLevel && candidates.Count > 0; i++)
		{
			int pick = Random.Range(0, candidates.Count);
			candidates[pick].config.containPower = true;
			candidates.RemoveAt(pick);
		}
	}
}
