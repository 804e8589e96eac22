using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Loot : MonoBehaviour
{
	public bool save;
	public lootType lootType;
	public int Amount;
	public string objectName;
}
