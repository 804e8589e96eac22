using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Global game flow: tutorial stage, difficulty, level index, the current game state and the moves
/// between states. Also a coroutine host for sequences that outlive a panel.
/// </summary>
public class scr_GameManager : MonoBehaviour
{
	public static scr_GameManager Instance { get; private set; }
	public static int levelIndex;
	public static int falseLevelIndex;
	public static int bossRuneFound;
	public InTutorialEnum inTutorial;
	public Difficulty difficulty = Difficulty.NormalMode;
	public scr_GameState currentGameState;
	public buildTypeEnum buildType;
	public bool InPostGameOver { get; set; }
	public event System.Action<bool> OnApplicationFocusChange;

	void Awake()
	{
		Instance = this;
		levelIndex = 0;
		falseLevelIndex = 0;
		bossRuneFound = 0;
		// The game starts on the title screen.
		currentGameState = GetComponent<scr_TitleScreen>();
	}

	void OnApplicationFocus(bool focus)
	{
		if (OnApplicationFocusChange != null)
			OnApplicationFocusChange(focus);
	}

	public void SetGameState(scr_GameState state)
	{
		currentGameState = state;
		state.Enter();
	}

	/// <summary>
	/// The cards tutorial goes on in the lobby.
	/// </summary>
	public static void GoToLobbyFromTutorial()
	{
		Instance.inTutorial = InTutorialEnum.CardsTutorial;
		scr_TitleScreen.GoToLobby(true);
	}

	/// <summary>
	/// The tutorial is offered until it has been completed once.
	/// </summary>
	public bool CanStartTutorial()
	{
		return scr_StatsManager.Instance.GetStat("TutorialCompleted", achievementPeriod.Global, CharacterEnum.All) == 0;
	}

	/// <summary>
	/// Every power of the three groups gets its starting status; all start inactive while a
	/// tutorial runs.
	/// </summary>
	public void InitializePowerStatus(CharacterEnum character, System.Action onDone = null)
	{
		scr_PowerInfoManager powers = scr_PowerInfoManager.instance;
		foreach (scr_PowerGroup group in new scr_PowerGroup[] { powers.attack, powers.mobility, powers.passive })
		{
			foreach (scr_Power power in group.powers)
				power.currentStatus = inTutorial == InTutorialEnum.NotInTutorial ? power.startingStatus : aptitudeStateEnum.Inactive;
		}

		if (onDone != null)
			onDone();
	}

	public bool IsFirstRun()
	{
		return !scr_SaveManager.instance.GetBool("RunEnded", false);
	}

	/// <summary>
	/// Ends the run and goes back to the title screen.
	/// </summary>
	public void RestartGame()
	{
		scr_SaveManager.instance.SetBool("RunEnded", true);
		scr_PanelManager.Instance.DeleteAllPanel(true);
		levelIndex = 0;
		InPostGameOver = false;
		SetGameState(GetComponent<scr_TitleScreen>());
	}

	public void UnlockDifficulty(int difficulty, CharacterEnum character)
	{
		scr_SaveManager.instance.SetBool("DifficultyUnlocked_" + character + "_" + difficulty, true);
	}
}
