/*
 * A serializable chest: its type and whether it is locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class Chest
{
	public LoF.chestTypeEnum type;
	public bool locked;
}
