/*
 * A serializable shop item holding only its integer price.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class ShopItem
{
	public int price;
}
