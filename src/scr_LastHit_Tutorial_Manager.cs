using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_LastHit_Tutorial_Manager : MonoBehaviour
{
	public static scr_LastHit_Tutorial_Manager Instance { get; private set; }
	public bool challengeIsSucceed;

	void Awake()
	{
		Instance = this;
	}

	public void DestroyLastHitTuto()
	{
	}

	public IEnumerator PopHelpPanel(bool flag)
	{
		yield break;
	}
}
