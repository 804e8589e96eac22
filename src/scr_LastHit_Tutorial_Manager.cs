using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The last-hit lesson of the cards tutorial: spawned by the tutorial manager, it pops its help
/// panel after helpDelay, and again on request until the room's challenge is succeeded.
/// </summary>
public class scr_LastHit_Tutorial_Manager : MonoBehaviour
{
	public static scr_LastHit_Tutorial_Manager Instance { get; private set; }
	public bool challengeIsSucceed;
	public float helpDelay = 1f;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		StartCoroutine(PopHelpPanel(false));
	}

	public void DestroyLastHitTuto()
	{
		scr_PanelManager.Instance.DeletePanel("LastHit_Tuto");
		Instance = null;
		Destroy(gameObject);
	}

	/// <summary>
	/// instant: shown again at once, without the delay.
	/// </summary>
	public IEnumerator PopHelpPanel(bool instant)
	{
		if (!instant)
		{
			yield return new WaitForSeconds(helpDelay);
		}
		if (!challengeIsSucceed)
		{
			scr_PanelManager.Instance.AddPanel("LastHit_Tuto");
		}
	}
}
