/*
 * A serializable loot entry: its kind and an integer value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class Loot
{
	public lootType type;
	public int value;
}
