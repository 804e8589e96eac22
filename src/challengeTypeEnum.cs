/*
 * Five challenge kinds, numbered from zero in declaration order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum challengeTypeEnum
	{
		NoDamage,
		NoShadowWalk,
		Timed,
		ManaGenerator,
		Hitman,
	}
}
