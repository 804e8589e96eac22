using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_CardPowerManager : MonoBehaviour
{
	public static scr_CardPowerManager instance { get; private set; }

	void Awake()
	{
		instance = this;
	}

	public void ConfigureForNewLevel(scr_CardTable table)
	{
	}
}
