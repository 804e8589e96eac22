using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public static class MyExtensions
	{
		// t is clamped to 0..1. FakeSqrt, the one curve there is, is the square whose root the video
		// fades seed t with (t = Sqrt(alpha)), so a fade resumes from the alpha it had.
		public static float Get(CurveType curve, float t)
		{
			t = Mathf.Clamp01(t);
			return t * t;
		}
	}
}
