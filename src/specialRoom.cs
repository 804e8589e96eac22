/*
 * Seven special-room kinds, valued zero to six in declared order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum specialRoom
	{
		Upgrade,
		Shop,
		DoubleShop,
		Sacrificial,
		RandomLoot,
		Baby,
		Prison,
	}
}
