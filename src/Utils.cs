using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Norvinex.Tools
{
	public static class Utils
	{
		public static IEnumerator WaitForSecondsUnscaled(float seconds)
		{
			for (float t = 0f; t < seconds; t += Time.unscaledDeltaTime)
			{
				yield return null;
			}
		}
	}
}
