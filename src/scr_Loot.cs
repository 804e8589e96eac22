using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A loot object lying in a room. objectName is its prefab's name ("loot" + its lootType), which
/// scr_Room reads to tell what the room still holds; save keeps it in the room's config.
/// </summary>
public class scr_Loot : MonoBehaviour
{
	public bool save;
	public lootType lootType;
	public int Amount;
	public string objectName;
}
