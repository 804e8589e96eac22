using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Game-over panel of the controls tutorial: its button restarts the phase at its respawn point.
/// </summary>
public class scr_Panel_TutorialGameOver : MonoBehaviour
{
	public void Restart()
	{
		scr_PanelManager.Instance.DeletePanel("Tutorial_GameOver");
		scr_TutorialManager.Instance.FinishTutoControlsRestart();
	}
}
