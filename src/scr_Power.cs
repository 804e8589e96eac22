using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Power
{
	public string powerName;
	public aptitudeStateEnum startingStatus;
	public aptitudeStateEnum currentStatus;
	// A relic's level (scr_RelicGroup.SetActive).
	public int level;
	public bool IsActive { get { return currentStatus == aptitudeStateEnum.Active; } }
}
