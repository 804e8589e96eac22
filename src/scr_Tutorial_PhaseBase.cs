using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Tutorial_PhaseBase : MonoBehaviour
{
	public bool failed;
	public bool showStartUpExplicativePanel;

	public void StartPhase()
	{
	}

	public void UpdatePhase()
	{
	}

	public void EndPhase()
	{
	}

	public void ResetPhase()
	{
	}

	public void ManageLevelHUD()
	{
	}
}
