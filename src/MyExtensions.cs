using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public static class MyExtensions
	{
		// t is clamped to 0..1; FakeSqrt eases out like a square root, with no infinite slope at 0.
		public static float Get(CurveType curve, float t)
		{
			t = Mathf.Clamp01(t);
			return curve == CurveType.FakeSqrt ? t * (2f - t) : t;
		}
	}
}
