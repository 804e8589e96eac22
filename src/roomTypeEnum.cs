/*
 * Room kinds; UNUSED is zero, so it is the default value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum roomTypeEnum
	{
		UNUSED,
		Combat,
		Glyph,
		Mystery,
		Sacrificial,
		Shop,
		Upgrade,
		Ressource,
	}
}
