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

	// After delay, plays the video (skippable); onEnd runs when it ends and stays registered until it removes itself.
	public IEnumerator PlayFate(int videoIndex, float delay, System.Action onEnd)
	{
		yield return new WaitForSeconds(delay);
		scr_VideoManager.Instance.Add_EndVideo_DelegateAction(onEnd);
		scr_VideoManager.Instance.PlayVideoByindex(true, videoIndex);
	}
}
