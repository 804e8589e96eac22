using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Button_ReturnLobby : MonoBehaviour
{
	// The button itself, shown once a boss rune has been found.
	public GameObject button;

	void OnEnable()
	{
		ForceCheckActivation();
	}

	public void ForceCheckActivation()
	{
		button.SetActive(scr_GameManager.bossRuneFound > 0);
	}

	// The button's click: the cards tutorial ends, the avatar is back in the lobby.
	public void ReturnLobby()
	{
		scr_TutorialManager.Instance.FinishingCardsTutorial();
		scr_GameManager.levelIndex = 0;
		scr_GameManager.Instance.currentGameState.currentLevelState = levelStateEnum.Lobby;
	}
}
