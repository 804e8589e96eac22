using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_UserInput : MonoBehaviour
{
	public static scr_UserInput Instance { get; private set; }
	public bool usingController;

	void Awake()
	{
		Instance = this;
	}

	public bool GetControlsArePaused()
	{
		return default;
	}

	public void PauseControllers()
	{
	}

	public void ResumeControllers()
	{
	}

	public void SetBasicAttackSuspend(bool suspend, bool flag = false)
	{
	}

	public void SetGlyphsSuspend(bool suspend, bool flag)
	{
	}

	public void SetMobilitySuspend(bool suspend, bool flag)
	{
	}

	public void SetOffensiveSuspend(bool suspend, bool flag)
	{
	}
}
