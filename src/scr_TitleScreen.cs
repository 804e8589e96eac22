using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The title screen state and the title flow's ways out: the lobby or the tutorial.
/// </summary>
public class scr_TitleScreen : scr_GameState
{
	public override void Enter()
	{
		currentLevelState = levelStateEnum.Lobby;
		scr_PanelManager.Instance.AddPanel("TitleScreen");
	}

	public static void GoToLobby(bool fromTutorial)
	{
		scr_PanelManager.Instance.DeletePanel("TitleScreen");
		scr_GameManager.Instance.SetGameState(scr_GameManager.Instance.GetComponent<scr_Lobby>());
	}

	public static void GotoTutorial()
	{
		scr_PanelManager.Instance.DeletePanel("TitleScreen");
		scr_PanelManager.Instance.AddPanel("StartTutoLoading");
	}
}
