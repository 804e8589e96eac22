/*
 * Runs the end-of-run results screen. Start drains the stats manager's queues of recently
 * completed achievements and missions: it records special unlocks (hardcore difficulty, miniboss,
 * fates), adds mission XP, collects the reward of each level gained and fills the score, time and
 * kill labels. Update then drives a fixed sequence across frames: the special reward popups, then
 * the level circle's reveal if any missions counted, then the performance effects, which end by
 * showing the Continue button. Leaving either fades out and restarts the game, or quits after
 * confirmation.
 */
using Norvinex.Tools;
using System.Collections;
using System.Collections.Generic;
using LoF;
using UnityEngine;

public class scr_PostGameOver : MonoBehaviour
{
	public MissionParams missionZone;
	public PerformanceParams performanceZone;
	public GameObject ContinueButton;
	
	#region Private variables

	/// <summary>
	/// Set once PerformanceFXsRoutine has started, so it runs a single time.
	/// </summary>
	bool _RewardFXStarted;
	/// <summary>
	/// Whether the run counts as won, decided in Start; it selects which time and kill values are
	/// shown and whether best-time effects play.
	/// </summary>
	bool _Won;
	/// <summary>
	/// _RevealingRewards is set when the special rewards routine starts and _RevealedRewards when
	/// it ends; Update uses them to start it once and to wait for it.
	/// </summary>
	bool _RevealedRewards;
	bool _RevealingRewards;
	
	Difficulty _CurrDiff;
	private List<int> _UnlockedFates = new List<int>();

	/// <summary>
	/// Difficulty from a completed achievement's Difficulty unlock; a HardcoreMode value triggers
	/// the hardcore popup.
	/// </summary>
	private Difficulty _DifficultyWonByAchi;
	private bool _UnlockedMiniboss;
	/// <summary>
	/// Counts the special popups shown; PopRewardLabel adds it to the mission reward count.
	/// </summary>
	private int _SpecialRewards;

	private scr_StatsManager _SM;
	
	private Queue<scr_Achievement> _CompletedAchievementsQueue;
	private Queue<scr_Mission> _CompletedMissionsQueue;
	
	/// <summary>
	/// Number of missions for the level circle to reveal; ProcessAllMissions builds it, and zero or
	/// less skips the reveal.
	/// </summary>
	private int _TotalMissionsUp;
	/// <summary>
	/// Reward for each level gained on this screen, index-aligned with the levels list built in
	/// ProcessAllMissions.
	/// </summary>
	private List<scr_Unlock> _RewardsList = new List<scr_Unlock>();

	#endregion

	public float afterSpecialUnlocksDelay = 0.3f;
	public UIPanel panel;
	public float fadeOutTime = 0.5f;

	public bool fromFirstDeath { get; set; }
	
	
	#region Start/Update

	private void Awake()
	{
		scr_PanelManager.Instance.GetOrAddPanel("Background");
		scr_PanelManager.Instance.GetOrAddPanel("Background").GetComponent<scr_Panel_Background>().SetSigil(false);
		
		// Spawns the level circle from its prefab under the dummy; after reparenting, the local
		// scale is reset to the prefab's so the parent's scale does not change its size.
		GameObject levelCircleAsGO = Instantiate(missionZone.levelCirclePrefab, missionZone.levelCircleDummy.position, missionZone.levelCircleDummy.localRotation) as GameObject;
		levelCircleAsGO.transform.parent		= missionZone.levelCircleDummy;
		levelCircleAsGO.transform.localScale	= missionZone.levelCirclePrefab.transform.localScale;
		
		missionZone.levelCircle = levelCircleAsGO.GetComponent<scr_LevelBar>();
		missionZone.levelCircle.SetForResultScreen(this);
	}
	
	private void Start()
	{
		_CurrDiff = scr_GameManager.Instance.difficulty;
		_SM = scr_StatsManager.Instance;

		scr_PanelManager.Instance.EnableBlackScreen(true, true);

		// Example: in NormalMode the run is won only if _MaxLevelCompletion is exactly 3; in any
		// other difficulty it must be 6.
		var winCondition = (_CurrDiff == Difficulty.NormalMode ? 3 : 6);

		_Won = scr_GOList.Instance.GetPlayerScript().karma._MaxLevelCompletion == winCondition;
		
		missionZone.levelCircle.SwitchCharacter(scr_GOList.Instance.currentCharacter, false);

		// Max level reached
		if (missionZone.levelCircle.currentMissionCount >= 30)
		{
			// At 30 or more missions the character-complete marker is shown with its tween
			// disabled, and the mission-complete tween is hidden.
			missionZone.completedMissionTween.gameObject.SetActive(false);
			missionZone.completedCharacterTween.enabled = false;
			missionZone.completedCharacterTween.gameObject.SetActive(true);
		}
		
		scr_Analytic.Instance.EndPlaythrough();
		scr_StatsManager.Instance.SaveAchievements();
		scr_GameManager.Instance.InPostGameOver = true;
		// Init relies on _SM and _CurrDiff, which are set above.
		Init();
	}

	void Update()
	{
		// On the first frame this starts the special reward popups; the two flags keep it from
		// starting again.
		if (!_RevealingRewards && !_RevealedRewards)
		{
			_RevealingRewards = true;
			scr_PanelManager.Instance.EnableBlackScreen(true, true);
			SpecialRewards();
		}

		// Once special rewards are done and missions counted, starts the level circle's reveal;
		// the circle's revealingDone and isRevealingRewards flags stop it firing again while the
		// reveal runs or after it ends.
		if (_RevealedRewards && _TotalMissionsUp > 0 && !missionZone.levelCircle.revealingDone && !missionZone.levelCircle.isRevealingRewards)
		{
			missionZone.completedMissionTween.enabled = true;
			missionZone.completedMissionTween.gameObject.SetActive(true);
			LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.missions.resultScreen_MissionCompletedStomp);
			missionZone.levelCircle.RevealNewRewards(missionZone.levelPopup);
		}
		else if (_RevealedRewards && _TotalMissionsUp <= 0 && !missionZone.levelCircle.revealingDone)
		{
			// With no missions there is nothing to reveal, so the circle is marked done and the
			// performance step can start.
			missionZone.levelCircle.revealingDone = true;
		}
		
		if (!_RewardFXStarted && missionZone.levelCircle.revealingDone)
		{
			// Zeroing the mission count also keeps the reveal branch above from running again.
			_TotalMissionsUp = 0;
			_RewardFXStarted = true;
			PopCompletedLabel();
			StartCoroutine(PerformanceFXsRoutine());
		}
	}

	public IEnumerator PerformanceFXsRoutine()
	{
		// Delay before FXs
		float timer = 0f;
		// Every wait here uses unscaled time, so it advances even when the time scale is zero.
		while (timer < performanceZone.delayBeforeFXs)
		{
			yield return null;
			timer += Time.unscaledDeltaTime;
		}
		
		// New highscore FX
		performanceZone.newHighscore.SetActive(scr_ScoreManager.instance.isNewHighScore);

		if (scr_ScoreManager.instance.isNewHighScore)
		{
			LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.resultScreen_NewRecord);
			// The highscore label takes the color of the new-highscore marker's label.
			performanceZone.highscoreLabel.color = performanceZone.newHighscore.GetComponent<UILabel>().color;
		}

		// Delay between FXs
		timer = 0f;
		while (timer < performanceZone.delayBetweenFXs)
		{
			yield return null;
			timer += Time.unscaledDeltaTime;
		}
			
		// Best time FX
		if (_Won)
		{
			// Best-time effects are shown only for won runs.
			performanceZone.newBestTime.SetActive(scr_StatsManager.Instance.currentTimeNewRecord);
		
			if (scr_StatsManager.Instance.currentTimeNewRecord)
			{
				LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.resultScreen_NewRecord);
				performanceZone.bestTimeLabel.color = performanceZone.newBestTime.GetComponent<UILabel>().color;
			}
		}

		// Start tween scale animations
		if (scr_ScoreManager.instance.isNewHighScore)
		{
			performanceZone.highscoreLabel.GetComponent<TweenScale>().enabled = true;
		}

		if (_Won && scr_StatsManager.Instance.currentTimeNewRecord)
		{
			performanceZone.bestTimeLabel.GetComponent<TweenScale>().enabled = true;
		}
		
		// Showing Continue ends the sequence, and ReadyToLeave checks for it.
		ContinueButton.SetActive(true);
	}

	#endregion

	#region LVL Up
	
	private void OnDestroy()
	{
		// Clears the flag that Start set.
		scr_GameManager.Instance.InPostGameOver = false;
	}
	
	/// <summary>
	/// Initialize everything.
	/// Get queues, find set current char.
	/// </summary>
	private void Init()
	{
		scr_PanelManager.Instance.blackSlider.HideSlider(false);
		
		InitAchievements();
		ProcessAllAchievements();
		InitMissions();
		ProcessAllMissions();
		
		InitPerformanceZone();
	}

	private void InitAchievements()
	{
		_CompletedAchievementsQueue = _SM.recentlyCompletedAchievements;
	}
	
	private void ProcessAllAchievements()
	{
		// Each achievement's first unlockable is recorded for the popups, then ProcessUnlocks
		// applies its unlocks.
		while (_CompletedAchievementsQueue.Count > 0)
		{
			var comp = _CompletedAchievementsQueue.Dequeue();

			if (comp.unlockable1) {
				switch (comp.unlockable1.TypeName) {
				case "Difficulty":
					// If several achievements unlock a difficulty, the last one processed is kept.
					_DifficultyWonByAchi = (Difficulty)comp.unlockable1.selectedIndex;
					break;
				case "MiniBoss":
					_UnlockedMiniboss = true;
					break;
				case "Fate":
					// Fate indexes are folded into 0 to 4 for the localization key. Example:
					// selectedIndex 7 gives 2.
					_UnlockedFates.Add(comp.unlockable1.selectedIndex % 5);
					break;
				}
			}
			
			comp.ProcessUnlocks();
			// Re-reads the queue reference from the stats manager each pass, so the loop drains
			// whatever queue the manager holds at that moment.
			InitAchievements();
		}
	}
	
	/// <summary>
	/// Initializes the missions.
	/// </summary>
	private void InitMissions()
	{
		_CompletedMissionsQueue = _SM.recentlyCompletedMissions;
	}

	/// <summary>
	/// Goes to level up.
	/// Adds XP to the character.
	/// Goes to reward popup.
	/// </summary>
	private void ProcessAllMissions()
	{
		int playerLevel = scr_Player.Instance.GetLevel();
		int count = 0;
		
		// The labels below use this raw queue size; count is added after them.
		_TotalMissionsUp = _CompletedMissionsQueue.Count;

		// Locks missions being shown on hard mode & L1 Sub-rank 0 during first epoch
		bool HardMissionOnly =
			scr_Player.Instance.GetLevel() < scr_Player.Instance.levelNeedingHard &&
			_CurrDiff == Difficulty.HardcoreMode;
		
		// Level held before each gain, index-aligned with _RewardsList.
		List<int> levels = new List<int>(); 
		
		while (_CompletedMissionsQueue.Count > 0)
		{			
			// A mission of rank 0 is skipped once playerLevelsShown[0] is above 0; any other
			// mission is counted when AddShownMission returns true.
			scr_Mission comp = _CompletedMissionsQueue.Dequeue();
			
			// Avoid L1 Sub-rank 0
			if (comp.rank == 0 && scr_Player.Instance.playerLevelsShown[0] > 0)
				continue;
			
			// Add XP
			if (scr_Player.Instance.AddShownMission(HardMissionOnly))
				count++;
			
			// Check new char level
			if (scr_Player.Instance.GetLevel() > playerLevel) {
				// A level gain stores the previous reward, the level before the gain and a save
				// flag keyed by Reward, the character and that level. playerLevel is then updated,
				// so several gains in one pass are each recorded.
				_RewardsList.Add(scr_Player.Instance.GetPreviousReward()); 
				levels.Add(playerLevel);
				
				scr_SaveManager.instance.SetBool(
					"Reward" + scr_GOList.Instance.currentCharacter + playerLevel, 
					true);

				playerLevel = scr_Player.Instance.GetLevel();
			}
		}
		
		// Set next reward
		int missionsOut = scr_Player.Instance.GetMissionCountToReach(scr_GOList.Instance.currentCharacter, scr_Player.Instance.GetRealLevel());
		// Zero or fewer missions to the next unlock hides the label; exactly 1 selects the
		// singular text.
		if (missionsOut <= 0)
			missionZone.missionsForNextLabel.gameObject.SetActive(false);
		else
			missionZone.missionsForNextLabel.text = string.Format(Localization.Get(missionsOut == 1 ? "ResultScreen_NextUnlock_Singular" : "ResultScreen_NextUnlock_Plural"), missionsOut);
		
		// Set missions & rewards unlocked labels
		missionZone.completedMissionsLabel.text = string.Format(Localization.Get(_TotalMissionsUp == 1 ? "ResultScreen_MissionsComplete_Singular" : "ResultScreen_MissionsComplete_Plural"), _TotalMissionsUp);
		missionZone.unlockedRewardsLabel.text = string.Format(Localization.Get(_RewardsList.Count == 1 ? "ResultScreen_RewardUnlocked_Singular" : "ResultScreen_RewardUnlocked_Plural"), _RewardsList.Count);
		
		// Example: with 3 missions queued and 2 counted by AddShownMission, the label shows 3 but
		// _TotalMissionsUp becomes 5.
		_TotalMissionsUp += count;

		// Unlock everything
		for (int i = 0; i < _RewardsList.Count; i++)
		{
			// Null rewards are logged and skipped; the others are processed and reported with the
			// level that unlocked them.
			if (_RewardsList[i] == null) {
				Debug.Log("This unlock is Null.");
			} else
			{
				_RewardsList[i].Process(true);
				scr_Analytic.Instance.UnlockMissionReward(scr_GOList.Instance.currentCharacter, levels[i], _RewardsList[i], scr_GameManager.Instance.difficulty == Difficulty.HardcoreMode);
			}
		}
	}
	
	void InitPerformanceZone()
	{
		// Scores are truncated to whole numbers for display.
		int tempScore = (int)scr_ScoreManager.instance.CurrentPoint;
		performanceZone.currentScoreLabel.text = tempScore.ToString();

		tempScore = (int)scr_ScoreManager.instance.HighPoint;
		performanceZone.highscoreLabel.text = tempScore.ToString();

		// The best time is read in milliseconds from the stat that matches the current difficulty.
		float bestTime = 0;
		if (scr_GameManager.Instance.difficulty == Difficulty.HardcoreMode)
		{
			bestTime = scr_StatsManager.Instance.GetStat(
				"CompletionTimeHardMilliSecond", 
				achievementPeriod.Global, 
				CharacterEnum.All);
		}
		else
		{
			bestTime = scr_StatsManager.Instance.GetStat(
				"CompletionTimeMilliSecond", 
				achievementPeriod.Global, 
				CharacterEnum.All);
		}
		
		// Values this large (or this exact default) mean no completed time was recorded.
		if (bestTime > 1000000000 || bestTime == 6039999)
		{
			performanceZone.bestTimeLabel.text = Localization.Get("ResultScreen_Time_NotCompleted");
		}
		else
		{
			// Converts milliseconds to rounded seconds, then splits them into hours, minutes and
			// seconds. Example: 3725400 ms gives 3725 s, so 5 seconds, 62 % 60 = 2 minutes and 1
			// hour, shown as 1:02:05.
			bestTime = Mathf.Round(bestTime / 1000);
			int bestSeconds = (int)(bestTime % 60);
			int bestMinutes = (int)(((bestTime - bestSeconds)/60) % 60);
			int bestHours = (int)(((bestTime - bestSeconds)/60 - bestMinutes)/60);
			performanceZone.bestTimeLabel.text = bestHours + ":" + bestMinutes.ToString("00") + ":" + bestSeconds.ToString("00");
		}

		if (_Won)
		{
			// lastPlaythroughTime is split directly, without dividing by 1000. Example: 125 gives
			// 5 seconds, 2 minutes and 0 hours, shown as 0:02:05.
			float currentTime = scr_StatsManager.Instance.lastPlaythroughTime;
			int secs = (int)(currentTime % 60);
			int mins = (int)(((currentTime - secs)/60) % 60);
			int hours = (int)(((currentTime - secs)/60 - mins)/60);
			performanceZone.currentTimeLabel.text = hours + ":" + mins.ToString("00") + ":" + secs.ToString("00");

			performanceZone.killsLabel.text = scr_StatsManager.Instance.lastPlaythroughTotalKills.ToString();
			performanceZone.lasthitsLabel.text = scr_StatsManager.Instance.lastPlaythroughTotalLastHits.ToString();
		}
		else
		{
			performanceZone.currentTimeLabel.text = Localization.Get("ResultScreen_Time_NotCompleted");

			// Lost runs show kills and last hits from this playthrough's stats instead of the last
			// playthrough totals.
			performanceZone.killsLabel.text = scr_StatsManager.Instance.GetStat(
				"AnyCreatureKilled", 
				achievementPeriod.Playthrough, 
				CharacterEnum.All).ToString();
			
			performanceZone.lasthitsLabel.text = scr_StatsManager.Instance.GetStat(
				"LastHit", 
				achievementPeriod.Playthrough, 
				CharacterEnum.All).ToString();
		}
	}
	
	#endregion

	#region Special Rewards

	private void SpecialRewards()
	{
		StartCoroutine(SpecialRewardsRoutine());
	}

	private IEnumerator SpecialRewardsRoutine()
	{
		// Shows each special unlock in turn, waiting for each popup and then lvlUpAfterDelay.
		// After the last one it lifts the black screen and marks rewards as revealed.
		float timer = 0f;

		// Wait for score count start
		if (
			_DifficultyWonByAchi == Difficulty.HardcoreMode ||
			_UnlockedMiniboss)
		{
			// The start delay applies only when a hardcore or miniboss popup follows.
			while (timer < missionZone.delayBeforeStart)
			{
				yield return null;
				timer += Time.unscaledDeltaTime;
			}
		}

		if (_DifficultyWonByAchi == Difficulty.HardcoreMode)
		{
			yield return StartCoroutine(PopupRewardsRoutine(
				missionZone.genericPopupTarget, 
				Localization.Get("Unlock_Difficulty_HardcoreMode_Name"), 
				Localization.Get("ResultScreen_UnlockTitleGeneric"), 
				missionZone.rewardsAtlas, 
				"HardDifficulty"));
			
			_SpecialRewards++;
			
			timer = 0f;
			while (timer < missionZone.levelCircle.lvlUpAfterDelay)
			{
				yield return null;
				timer += Time.unscaledDeltaTime;
			}
		}
		
		if (_UnlockedMiniboss)
		{
			yield return StartCoroutine(PopupRewardsRoutine(
				missionZone.genericPopupTarget, 
				Localization.Get("Unlocked_Miniboss"), 
				Localization.Get("ResultScreen_UnlockTitleGeneric"),
				missionZone.rewardsAtlas,
				"HardDifficulty"));
			
			_SpecialRewards++;
			
			timer = 0f;
			while (timer < missionZone.levelCircle.lvlUpAfterDelay)
			{
				yield return null;
				timer += Time.unscaledDeltaTime;
			}
		}
		
		for (int i = 0; i < _UnlockedFates.Count; i++)
		{
			// One popup per unlocked fate, titled with the name key built from the current
			// character and the folded index.
			yield return StartCoroutine(PopupRewardsRoutine(
				missionZone.genericPopupTarget,
				Localization.Get("Fate_Name_" + scr_GOList.Instance.currentCharacter + "_" + _UnlockedFates[i]),
				Localization.Get("ResultScreen_UnlockTitleFate"),
				missionZone.rewardsAtlas,
				"HardDifficulty"));
				
			_SpecialRewards++;
			
			timer = 0f;
			while (timer < missionZone.levelCircle.lvlUpAfterDelay)
			{
				yield return null;
				timer += Time.unscaledDeltaTime;
			}
		}

		// In case of a no-mission end of game
		if (_TotalMissionsUp <= 0)
		{
			// With no missions the mission-complete marker is shown without its tween.
			missionZone.completedMissionTween.enabled = false;
			missionZone.completedMissionTween.gameObject.SetActive(true);	
		}

		scr_PanelManager.Instance.EnableBlackScreen(false, 2f);
			
		timer = 0f;
		while (timer < afterSpecialUnlocksDelay)
		{
			yield return null;
			timer += Time.unscaledDeltaTime;
		}
		
		// Setting this lets Update move on to the level circle reveal.
		_RevealedRewards = true;
	}
	
	private IEnumerator PopupRewardsRoutine(
		Transform sourceTr, string rewardName,
		string rewardTitle, UIAtlas atlas, string spriteName)
	{
		// Plays the popup sound, fills and reveals the level popup, keeps it up for totalPopupTime
		// unscaled seconds, then hides it.
		LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.missions.popup_reward);
		
		missionZone.levelPopup.SetRewardDetails(sourceTr,
			rewardName,	
			rewardTitle, atlas, spriteName);
		
		missionZone.levelPopup.RevealNewRewards();
		
		float timer = 0f;
		while (timer < missionZone.levelPopup.totalPopupTime)
		{
			yield return null;
			timer += Time.unscaledDeltaTime;
		}
		
		missionZone.levelPopup.HideLastReward();
	}

	public void PopRewardLabel()
	{
		// Shown when any special or mission reward was unlocked.
		if (_SpecialRewards + _RewardsList.Count > 0)
			missionZone.unlockedRewardsLabel.gameObject.SetActive(true);
		else
			missionZone.unlockedRewardsLabel.gameObject.SetActive(false);
	}

	public void PopCompletedLabel()
	{
		// Shows the character-complete marker once the circle holds 30 or more missions.
		if (missionZone.levelCircle.currentMissionCount >= 30)
		{
			missionZone.completedCharacterTween.gameObject.SetActive(true);
		}
	}

	#endregion

	public bool
		ReadyToLeave()
	{
		// Leaving is allowed once the Continue button is active and the panel manager is not
		// locked.
		return ContinueButton.activeInHierarchy && !scr_PanelManager.Instance.CheckLock();
	}

	public void GoToMainMenu()
	{
		// A refused button lock drops the click.
		if (!scr_PanelManager.Instance.LockButtons())
			return;
		
		LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuSpecialButtonClick);
		
		missionZone.levelCircle.HideOverdraw();
		
		// Runs on the game manager so the fade and restart go on independently of this panel.
		scr_GameManager.Instance.StartCoroutine(GoToMainMenuCo());
	}
	
	private IEnumerator GoToMainMenuCo()
	{
		float t = 0;
		// Fades the panel over fadeOutTime unscaled seconds. Example: with 0.5, step is 2.
		float step = 1.0f / fadeOutTime;

		while (t < 1)
		{
			yield return null;
			t += Time.unscaledDeltaTime * step;

			if (panel)
				panel.alpha = 1f - Mathf.Clamp01(t);
		}

		// Show rate me if available
		if (!scr_PanelManager.Instance.DisplayRateMeIfAvailable(RateMeDone))
			scr_GameManager.Instance.RestartGame();
	}

	private void RateMeDone()
	{
		// The game restarts right after the fade when no rate-me prompt is shown, or here once the
		// prompt calls back.
		scr_GameManager.Instance.RestartGame();
	}

	public void QuitGame()
	{
		if(!scr_PanelManager.Instance.LockButtons())
			return;
		
		LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuSpecialButtonClick);
		
		// Reuses or creates the confirmation panel and adds a yes and a no handler to its buttons;
		// each handler takes the button lock again before acting.
		scr_PanelConfirmation confirmationPanelScript = scr_PanelManager.Instance.GetOrAddPanel("Confirm").GetComponent<scr_PanelConfirmation>();
		confirmationPanelScript.label.text = Localization.Get("QuitConfirm");
		
		EventDelegate quitDelegate = new EventDelegate(() =>
		{
			if(!scr_PanelManager.Instance.LockButtons())
				return;
			
			LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuSpecialButtonClick);
			Quit();
		});
		
		EventDelegate cancelDelegate = new EventDelegate(() =>
		{
			if(!scr_PanelManager.Instance.LockButtons())
				return;
			
			LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuBack);
			scr_PanelManager.Instance.DeletePanel("Confirm");
		});
		
		confirmationPanelScript.buttonYes.onClick.Add(quitDelegate);
		confirmationPanelScript.buttonNo.onClick.Add(cancelDelegate);
	}
	
	private void Quit()
	{
		// Removes all panels and fades to black before asking the application to quit.
		scr_PanelManager.Instance.DeleteAllPanel(true);
		scr_PanelManager.Instance.EnableBlackScreen(true, 1f);
		Application.Quit();
	}
	
	/// <summary>
	/// Inspector-exposed settings and references for the missions and rewards area.
	/// </summary>
	[System.Serializable]
	public class MissionParams
	{
		public float delayBeforeStart = 0.1f;

		public scr_LevelBar levelCircle;
		public Transform levelCircleDummy;
		public GameObject levelCirclePrefab;
		public scr_LevelPopup levelPopup;
		
		public TweenScale completedMissionTween;
		public UILabel completedMissionsLabel;
		public UILabel unlockedRewardsLabel;
		
		public TweenScale completedCharacterTween;

		public UILabel missionsForNextLabel;

		public GameObject revealFXPrefab;
		public float delayBetweenRewardReveal;

		public UIAtlas rewardsAtlas;
		public Transform genericPopupTarget;
	}

	/// <summary>
	/// Inspector-exposed labels, markers and delays for the score and time area.
	/// </summary>
	[System.Serializable]
	public class PerformanceParams
	{
		public float delayBeforeFXs = 0.2f;
		public float delayBetweenFXs = 0.3f;

		public UILabel currentScoreLabel;
		public UILabel highscoreLabel;
		public GameObject newHighscore;
		
		public UILabel currentTimeLabel;
		public UILabel bestTimeLabel;
		public GameObject newBestTime;
		
		public UILabel killsLabel;
		public UILabel lasthitsLabel;
	}
}
