/*
 * An enemy to spawn: its Resources name under Nme/ and its offset from the zone centre.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class AggroedNME
{
	public string nameForLoading;
	public Vector3 position;
}
