using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Power
{
	public aptitudeStateEnum currentStatus;
	public bool IsActive { get { return currentStatus == aptitudeStateEnum.Active; } }
}
