/*
 * Runs the title screen. Two frames after Start it shows the title, fetches the 3D character cards
 * panel and plays the intro fade. After that, each frame it keeps the card buttons from being
 * active at the same time as the options list. Picking a card locks the screen and hands control
 * to a coroutine on the game manager, which goes to the lobby, starts the tutorial, or opens
 * character selection and then removes this panel. _TitleScreenBlocked, _StartedGame and
 * isTweening are the shared guards that make clicks ignored during a transition, and OnEnable
 * resets them when the panel is shown again.
 */
using UnityEngine;
using System.Collections;
using Norvinex.Tools;

using LoF;
using BlueCars;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scr_Panel_TitleScreen : MonoBehaviour
{

	public	GameObject			optionsButton;
	public UIPlayTween			optionTweener;
	public	GameObject			optionsList;
	public UIKeyNavigation optionButtonNav;
	public UIKeyNavigation websiteButtonNav;
	public UIKeyNavigation creditsButtonNav;
	public UIKeyNavigation quitButtonNav;
	/// <summary>
	/// True while the options list is open or opening; it flips on each EnableOptionsList call and
	/// is compared with _CardsActivated in Update.
	/// </summary>
	bool				_OptionListDisplayed = false;
	bool				_TitleScreenBlocked = false;

	public	TweenAlpha	myTween;
	public	TweenPosition exitTween;
	/// <summary>
	/// Set while the exit transition runs; StartGame and EnableOptionsList ignore clicks while it
	/// is true, and StopTween clears it.
	/// </summary>
	public	bool		isTweening { get; set; }

	bool				_Started = false;
	UIPanel				_3DCards;
	scr_Panel_3DCards_CharacterSelection _CardsScript; 
	/// <summary>
	/// Holds the state last pushed to the card buttons, so SetActiveAllButtons is called only when
	/// the wanted state changes.
	/// </summary>
	bool _CardsActivated = true;
	/// <summary>
	/// Starts true so Update does nothing until EndSplashVideo has assigned _CardsScript.
	/// </summary>
	bool _VideoPlaying = true;
	
	public	GameObject	title;
	public	UITexture	titleTexture;

	bool			_StartedGame;
	bool			_Quitting = false;


	// Use this for initialization

	void Start()
	{
		_Started = true;
		StartCoroutine(StartSplashVideo());

		scr_PanelManager.Instance.GetOrAddPanel("Background");
		scr_PanelManager.Instance.GetOrAddPanel("Background").GetComponent < scr_Panel_Background > ().SetSigil(true);
		
		_TitleScreenBlocked = false;
		StartCoroutine(RefreshTitleIn());
	}

	private IEnumerator RefreshTitleIn()
	{
		yield return null;
		titleTexture.alpha = 1;
	}

	// Update is called once per frame
	void Update()
	{
		// _CardsScript is assigned in EndSplashVideo, so Update must not use it before then.
		if (_VideoPlaying)
			return;
		
		if (_TitleScreenBlocked == true)
		{
			// Switches the cards off once per block instead of every frame.
			if (_CardsActivated)
			{
				_CardsScript.SetActiveAllButtons(false);
				_CardsActivated = false;
			}
			return;
		}
		
		if (scr_UserInput.Instance.usingController)
		{
			// With a controller the cards must be active exactly when the options list is closed,
			// so matching flags trigger a toggle. Example: opening the list makes
			// _OptionListDisplayed true while _CardsActivated is true, so the cards are switched
			// off.
			if (_OptionListDisplayed == _CardsActivated)
			{
				_CardsScript.SetActiveAllButtons(!_CardsActivated);
				_CardsActivated = !_CardsActivated;
			}
		}
		else if (_CardsActivated == false)
		{
			// Without a controller the cards stay active whatever the options list is doing.
			_CardsScript.SetActiveAllButtons(true);
			_CardsActivated = true;
		}
	}

	void OnEnable()
	{
		// Skipped on the first enable, which Unity runs before Start; later enables clear the
		// start guard, unlock the buttons and replay the intro.
		if (_Started == true)
		{
			_StartedGame = false;
			EnableButton(true);
			StartTweens(true);
			PopPopup();
		}
	}

	IEnumerator StartSplashVideo()
	{
		// Waits two frames before revealing the title and setting up the cards.
		yield return null;
		yield return null;

		_VideoPlaying = true;

		EndSplashVideo();
	}

	private void EndSplashVideo()
	{
		title.SetActive(true);

		scr_GOList.Instance.GetCameraScript().cursor.SetCursor(scr_Cursor.CursorType.Reset);

		_3DCards = scr_PanelManager.Instance.GetOrAddPanel("3DCards_CharacterSelection");

		if (_3DCards != null)
		{
			_CardsScript = _3DCards.GetComponentInChildren<scr_Panel_3DCards_CharacterSelection>();
		}

		_VideoPlaying = false;

		LoF_AudioManager.Instance.Play_Music(LoF_AudioManager.Instance.musics.splashMusic);
		
		StartTweens(true);
		PopPopup();
	}

	void PopPopup()
	{
		if (scr_SaveManager.instance.MustPopContentPopup())
			scr_PanelManager.Instance.AddPanel("ContentUpdate", true);
	}

	public void EnableButton(bool enable)
	{
		optionsButton.SetActive(enable);
		optionsList.SetActive(enable);
		// Hiding the option controls also blocks the screen, which makes Update switch the cards
		// off.
		_TitleScreenBlocked = !enable;
	}

	public void EnableOptionsList()
	{
		// Ignores the click while an exit tween runs or when the panel manager refuses the button
		// lock.
		if (isTweening || !scr_PanelManager.Instance.LockButtons())
			return;


		if (scr_VideoManager.Instance.isPlaying)
			return;
		
		optionsList.SetActive(true);
		LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuSpecialButtonClick);
		// Plays the tween backward when the list is already shown, so the same button both opens
		// and closes it; the list is activated first so it is visible in either direction.
		optionTweener.playDirection = _OptionListDisplayed ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward;
		optionTweener.Play(true);
		
		_OptionListDisplayed = !_OptionListDisplayed;
	}
	
	public void DesactiveOptionList()
	{
		// Acts once the list has been toggled closed: it deactivates the list and re-sends OnHover
		// to the currently selected UI object.
		if (!_OptionListDisplayed)
		{
			optionsList.SetActive(false);
			_OptionListDisplayed = false;
			UICamera.Notify(UICamera.selectedObject, "OnHover", true);
		}
	}

	private void StartTweens(bool forward)
	{
		// Rewinds first so the fade restarts from its beginning each time the screen appears.
		myTween.ResetToBeginning();
		myTween.Play(forward);
	}

	public void StartGame(LoF.CharacterEnum character)
	{
		// _StartedGame stops a second card pick from starting another transition; OnEnable clears
		// it.
		if (_StartedGame || isTweening)
			return;

		_StartedGame = true;

		LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuGameStartButton);

		_TitleScreenBlocked = true;
		EnableButton(false);

		// Runs on the game manager so the sequence keeps going after this panel is deleted or
		// disabled.
		scr_GameManager.Instance.StartCoroutine(GoToGameSelectCo(character));
	}
	
	IEnumerator GoToGameSelectCo(LoF.CharacterEnum character)
	{
		// Waits for the picked card's effect before changing screens.
		yield return _CardsScript.StartSelectedFx(character);

		// Dev skip or demo builds store the chosen character, set up its powers and go straight to
		// the lobby.
		if (scr_DevManager.Instance.skipAll || scr_GameManager.Instance.buildType == buildTypeEnum.Demo)
		{
			LoF_AudioManager.Instance.StopAllMusic();
			scr_PanelManager.Instance.DeletePanel("3DCards_CharacterSelection");
			scr_GOList.Instance.currentCharacter = character;
			scr_GameManager.Instance.InitializePowerStatus(character);
			scr_TitleScreen.GoToLobby(false);
		}
		else
		{
			if (scr_GameManager.Instance.CanStartTutorial())
			{
				// Fades to black and pauses the controllers before switching to the tutorial.
				yield return scr_PanelManager.Instance.EnableBlackScreen(true, false);
				scr_UserInput.Instance.PauseControllers();
				LoF_AudioManager.Instance.StopAllMusic();
				LoF_AudioManager.Instance.Play_TutorialMusic(0);

				scr_PanelManager.Instance.DeletePanel("3DCards_CharacterSelection");
				scr_TitleScreen.GotoTutorial();
			}
			else
			{
				// Keeps input blocked until StopTween; with _Quitting set, StopTween then deletes
				// this panel.
				isTweening = true;
				
				_Quitting = true;
				
				// Without an exit tween the panel is removed at once; otherwise it stays until
				// StopTween runs.
				if (!exitTween)
					scr_PanelManager.Instance.DeletePanel("TitleScreen");
				
				UIPanel charSelect = scr_PanelManager.Instance.AddPanel("CharacterSelection", true);
				if (charSelect)
				{
					scr_Panel_CharacterSelection charSelectScreen = charSelect.GetComponent<scr_Panel_CharacterSelection>();
					charSelectScreen.StartWith(character);
				}
				
				// Waits one frame after adding character selection before playing the exit tween.
				yield return null;
				
				if (exitTween)
					exitTween.PlayForward();
			}
		}

	}

	public void StopTween()
	{
		isTweening = false;

		if (_Quitting)
			scr_PanelManager.Instance.DeletePanel("TitleScreen");
	}
	
	/// <summary>
	/// Each of these four methods marks exactly one option button as the controller's starting
	/// selection.
	/// </summary>
	public void ControllerSelectOption()
	{
		optionButtonNav.startsSelected = true;
		websiteButtonNav.startsSelected = false;
		creditsButtonNav.startsSelected = false;
		quitButtonNav.startsSelected = false;
	}
	
	public void ControllerSelectWebsite()
	{
		optionButtonNav.startsSelected = false;
		websiteButtonNav.startsSelected = true;
		creditsButtonNav.startsSelected = false;
		quitButtonNav.startsSelected = false;
	}
	
	public void ControllerSelectCredits()
	{
		optionButtonNav.startsSelected = false;
		websiteButtonNav.startsSelected = false;
		creditsButtonNav.startsSelected = true;
		quitButtonNav.startsSelected = false;
	}
	
	public void ControllerSelectQuit()
	{
		optionButtonNav.startsSelected = false;
		websiteButtonNav.startsSelected = false;
		creditsButtonNav.startsSelected = false;
		quitButtonNav.startsSelected = true;
	}

}
