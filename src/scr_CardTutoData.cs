using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_CardTutoData
{
	public int jumpPrice;
	public List<ShopItem> shopItems;
}
