using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_TeleportParameters
{
	public bool canShowHandFX;
}
