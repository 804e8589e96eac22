using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LoF;

/// <summary>
/// The lobby state. m_LobbyLoaded ends once the lobby scene is loaded and its HUD is up; in the
/// cards tutorial the tutorial's table is then entered.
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
		scr_PanelManager.Instance.EnableBlackScreen(false, false);
		if (scr_GameManager.Instance.inTutorial == InTutorialEnum.CardsTutorial)
			EnterTutorialTable();
	}

	/// <summary>
	/// The tutorial's level (level 1) on the TowerTutorial table, three rows of cards, its rooms
	/// built from the tutorial's templates; the tutorial manager deals it.
	/// </summary>
	void EnterTutorialTable()
	{
		scr_GameManager.levelIndex = 1;
		scr_DataManager.Instance.OverridingTablePopulationForTutorial();
		new scr_RoomGenerator().InitForTuto(scr_ResourceManager.Instance.currentLevel.roomConfigList);
		currentLevelState = levelStateEnum.CardTable;
		scr_PanelManager.Instance.Get3DKit("TowerTutorial").GetComponent<scr_CardTableForTuto>().Init(3);
		scr_TutorialManager.Instance.Init_CardTutorial();
	}
}
