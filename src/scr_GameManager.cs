using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_GameManager : MonoBehaviour
{
	public static scr_GameManager Instance { get; private set; }
	public static int levelIndex;
	public static int falseLevelIndex;
	public static int bossRuneFound;
	public InTutorialEnum inTutorial;
	public Difficulty difficulty;
	public scr_GameState currentGameState;
	public buildTypeEnum buildType;
	public bool InPostGameOver { get; set; }
	public event System.Action<bool> OnApplicationFocusChange;

	void Awake()
	{
		Instance = this;
	}

	public static void GoToLobbyFromTutorial()
	{
	}

	public bool CanStartTutorial()
	{
		return default;
	}

	public void InitializePowerStatus(CharacterEnum character, System.Action onDone = null)
	{
	}

	public bool IsFirstRun()
	{
		return default;
	}

	public void RestartGame()
	{
	}

	public void UnlockDifficulty(int difficulty, CharacterEnum character)
	{
	}
}
