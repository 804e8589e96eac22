// Stand-in for NGUI: NGUITools helpers and the RealTime clock (unscaled time).
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(Behaviour mb)
	{
		return mb && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static bool GetActive(GameObject go)
	{
		return go && go.activeInHierarchy;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go)
			go.SetActive(state);
	}
}

public class RealTime : MonoBehaviour
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
	public static float time { get { return Time.unscaledTime; } }
}
