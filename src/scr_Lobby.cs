using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LoF;

/// <summary>
/// The lobby state. m_LobbyLoaded ends once the lobby scene is loaded and its HUD is up.
/// </summary>
public class scr_Lobby : scr_GameState
{
	public Coroutine m_LobbyLoaded;

	public override void Enter()
	{
		m_LobbyLoaded = StartCoroutine(LoadLobby());
	}

	IEnumerator LoadLobby()
	{
		yield return SceneManager.LoadSceneAsync("Lobby", LoadSceneMode.Single);

		currentLevelState = levelStateEnum.Lobby;
		GameObject lobby = scr_GOList.Instance.GetLobby();
		if (lobby)
			lobby.SetActive(true);
		scr_PanelManager.Instance.GetOrAddPanel("Level");
	}
}
