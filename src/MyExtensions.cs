using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public static class MyExtensions
	{
		public static float Get(CurveType curve, float t)
		{
			return default;
		}
	}
}
