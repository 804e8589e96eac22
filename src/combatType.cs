/*
 * Combat tiers with explicit values: Easy 0, Medium 1, Hard 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum combatType
	{
		Easy = 0,
		Medium = 1,
		Hard = 2,
	}
}
