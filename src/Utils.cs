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

		// Once a frame, hands set the value lerped between the two ends over seconds of unscaled time;
		// ends on the second (at once when seconds is 0).
		public static IEnumerator LerpUnscaled(float from, float to, float seconds, System.Action<float> set)
		{
			for (float t = 0f; t < seconds; t += Time.unscaledDeltaTime)
			{
				set(Mathf.Lerp(from, to, t / seconds));
				yield return null;
			}
			set(to);
		}
	}
}
