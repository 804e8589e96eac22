/*
 * Modifier kinds: twelve named members, numbered from zero in declaration order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum modifierTypeEnum
	{
		GoldMonster,
		HeavenOrHell,
		IceFloor,
		InfiniteCharge,
		NoCharge,
		GlitchedGlyph,
		HellOrHell,
		NoUI,
		ResourceSteal,
		VoidRoom,
		Wind,
		Chtulhu,
	}
}
