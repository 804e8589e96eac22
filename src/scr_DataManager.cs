using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_DataManager : MonoBehaviour
{
	public static scr_DataManager Instance { get; private set; }
	public scr_CardTutoData cardTutoData;

	void Awake()
	{
		Instance = this;
	}

	public void OverridingTablePopulationForTutorial()
	{
	}

	public void ReApplyGoodTablePopulationAfterCardsTutorial()
	{
	}

	public void PopulateTable()
	{
	}
}
