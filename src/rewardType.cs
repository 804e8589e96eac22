/*
 * Reward sizes with explicit values, from None at 0 to Big at 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum rewardType
	{
		None = 0,
		Small = 1,
		Medium = 2,
		Big = 3,
	}
}
