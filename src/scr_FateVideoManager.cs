using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_FateVideoManager : MonoBehaviour
{
	public static scr_FateVideoManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public IEnumerator PlayFate(int videoIndex, float delay, System.Action onEnd)
	{
		yield break;
	}
}
