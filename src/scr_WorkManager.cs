using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public static class scr_WorkManager
	{
		public static int WeightedProbability(int[] weights)
		{
			return default;
		}
	}
}
