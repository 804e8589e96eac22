using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Mission
{
	public int uniqueID;
	// The level whose missions it belongs to (0: the first level).
	public int rank;
	public bool hard;
	// Set when the mission is done (by the mission code, outside this fragment).
	public bool completed;
	// Set once the results screen has counted it (scr_Player.AddShownMission).
	public bool shown;
	public bool selected;

	public void SetSelected(bool selected)
	{
		this.selected = selected;
	}
}
