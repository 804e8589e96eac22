using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public static class scr_WorkManager
	{
		// An index drawn in proportion to its weight; a zero weight is never drawn.
		public static int WeightedProbability(int[] weights)
		{
			int total = 0;
			foreach (int weight in weights)
			{
				total += weight;
			}
			int r = Random.Range(0, total);
			for (int i = 0; i < weights.Length; i++)
			{
				r -= weights[i];
				if (r < 0)
				{
					return i;
				}
			}
			return 0;
		}
	}
}
