using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Start-up explanation panel of a controls-tutorial phase ("Phase N"): the game waits, paused,
/// until Continue; the help button then brings the explanation back.
/// </summary>
public class scr_PanelPhase : MonoBehaviour
{
	public GameObject explanation;
	public GameObject helpButton;

	public void Continue()
	{
		explanation.SetActive(false);
		helpButton.SetActive(true);
		scr_TutorialManager.Instance.UnpauseTutorial();
	}

	public void ShowHelp()
	{
		explanation.SetActive(true);
		helpButton.SetActive(false);
		scr_TutorialManager.Instance.PauseTheTime(true);
	}

	public void HideHelpButton()
	{
		helpButton.SetActive(false);
	}
}
