/*
 * Runs a cutscene from start to end around the video player, the narration audio and the subtitle
 * manager. PlayVideoByindex goes through PrepareForPlay, which blacks the screen, loads the video
 * and pauses game sound and UI. It then waits for loading, fades the black out, and starts the
 * video, the narration and the subtitles together. StopTheVideo is reached either at a natural end
 * from the player or through ConfirmSkip. It records stats only when the video was not skipped,
 * fades to black, stops playback and fires the VideoEnded listeners. The isIntroManager flag
 * limits the component to the video itself plus its own logo sound, skipping the lobby, slider,
 * cursor, game sound and subtitle handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoF;
using Rewired;

public class scr_VideoManager : MonoBehaviour
{
    #region Static Variables

    /// <summary>
    /// Set in Awake; a newer manager destroys the older one's GameObject, so Instance always refers
    /// to the latest one awakened.
    /// </summary>
    private static scr_VideoManager _instance;

    /// <summary>
    /// Instance
    /// </summary>
    public static scr_VideoManager Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region Variables

    /// <summary>
    /// Index:0 is intro
    /// to play you need previously made subtitle package
    /// </summary>
    public List<string> videoNames;

    /// <summary>
    /// Wrapper that loads, plays, pauses and stops the video file and calls StopTheVideo when
    /// playback completes.
    /// </summary>
    public scr_VideoPlayerInterface player;
    /// <summary>
    /// Intro mode skips everything tied to the running game and plays mireDexLogo instead of
    /// narration.
    /// </summary>
    public bool isIntroManager;
    public LoF_AudioItem mireDexLogo;

    private bool _Initialized;
    /// <summary>
    /// Remembered in PrepareForPlay so StopCo reactivates the lobby only if this manager hid it.
    /// </summary>
    private bool _LobbyWasActive;
    /// <summary>
    /// Set by ConfirmSkip and cleared in PrepareForPlay; while it is true StopTheVideo does not
    /// record the video as watched.
    /// </summary>
    private bool _BeenSkipped = false;

    #endregion

    #region Public Events
    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check even when nobody has
    /// subscribed.
    /// </summary>
    private event System.Action VideoEnded = () => { };

    /// <summary>
    /// Delegate event called when a video has been played or skipped
    /// </summary>
    /// <param name="action"></param>
    public void Add_EndVideo_DelegateAction(System.Action action)
    {
        VideoEnded += action;
    }

    /// <summary>
    /// Remove delegate event
    /// </summary>
    /// <param name="action"></param>
    public void Remove_EndVideo_DelegateAction(System.Action action)
    {
        VideoEnded -= action;
    }

    /// <summary>
    /// Fire the delegate action VideoEnded
    /// </summary>
    public void Fire_EndVideo_DelegateAction()
    {
        // Listeners run first, then the black slider hidden by PrepareForPlay is shown again, only
        // outside intro mode.
        VideoEnded();
        if (_SliderWasHere)
        {
            _SliderWasHere = false;
            if (!isIntroManager)
            {
                scr_PanelManager.Instance.blackSlider.ShowSlider(true);
            }
        }
    }

    #endregion

    #region Public Subtitle

    public scr_SubtitlesManager subManager;

    #endregion

    #region Public Skip Button

    public GameObject skipLabel;
    public UIButton skipButton;
    public UIPanel skipVideoPanel;
    public UISprite blackPanel;
    /// <summary>
    /// Fade speed for uncovering the video; t gains RealTime.deltaTime * blackFade per frame, so 2
    /// clears in about half a second.
    /// </summary>
    public float blackFade;

    public bool isPlaying { get; private set; }
    /// <summary>
    /// Set only through EnableSkipButton; Update ignores Escape and Cancel input while it is false.
    /// </summary>
    bool _CanSkip;

    public bool HasBeenSkipped { get { return _BeenSkipped; } }

    /// <summary>
    /// Index passed to PlayVideoByindex; used for analytics and for the stats mapping in
    /// AddFinishedPlaying.
    /// </summary>
    int _CurrentlyPlayingIndex;
    #endregion

    #region Debug

    //Debug
    public bool enableDebugLog;
    /// <summary>
    /// Periodically logs how many handlers are registered on VideoEnded.
    /// </summary>
    public bool enableDelegateDebugCheck;
    public float delaiBetweenCheck;
    float _DebugDelegateCheckTimer;

    #endregion

    #region Event Functions

    /// <summary>
    /// Only non-intro managers survive scene loads; the intro manager lives and dies with its
    /// scene.
    /// </summary>
    private void Awake()
    {
        if (_instance != null) Destroy(_instance.gameObject);
        _instance = this;
        if (!isIntroManager)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Non-intro managers start inactive and are switched on by PlayVideoByindex; Unity can't start
    /// a coroutine on an inactive GameObject.
    /// </summary>
    void Start()
    {
        if (!isIntroManager)
        {
            scr_GameManager.Instance.OnApplicationFocusChange += OnApplicationFocusChange;
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        #region Debug

        if (enableDelegateDebugCheck)
        {
            _DebugDelegateCheckTimer += Time.unscaledDeltaTime;
            if (_DebugDelegateCheckTimer > delaiBetweenCheck)
            {
                Debug.Log("Video Manager :: " + VideoEnded.GetInvocationList().Length + " are in Delegate VideoEnded list");
                _DebugDelegateCheckTimer = 0;
            }
        }

        #endregion

        //Cancel controller button
        if (_CanSkip && isPlaying)
        {
            // Escape, or the Rewired "Cancel" action on player 0, toggles the skip confirmation:
            // an open panel is cancelled, a closed one is shown.
            if (Input.GetKeyDown(KeyCode.Escape) || ReInput.players.GetPlayer(0).GetButtonDown("Cancel"))
            {
                if (skipVideoPanel.gameObject.activeInHierarchy)
                {
                    CancelSkip();
                }
                else
                {
                    DisplaySkipOption();
                }
            }
        }
    }

    /// <summary>
    /// Leaves the panel fully opaque, so the next PrepareForPlay starts from black; disabling also
    /// stops this component's coroutines.
    /// </summary>
    void OnDisable()
    {
        EnableBlackScreen(true);
    }
    #endregion

    /// <summary>
    /// Pauses on focus loss and resumes on focus gain, only while a video plays, not in intro
    /// mode and not behind the open skip panel.
    /// </summary>
    void OnApplicationFocusChange(bool focusStatus)
    {
        if (isPlaying && !isIntroManager && !skipVideoPanel.gameObject.activeInHierarchy)
        {
            PauseVideo(!focusStatus);
        }
    }

    #region Private Functions
    /// <summary>
    /// True when PrepareForPlay hid the black slider; Fire_EndVideo_DelegateAction uses it to
    /// restore the slider once.
    /// </summary>
    bool _SliderWasHere;

    /// <summary>
    /// The screen goes black before the video is loaded and before the lobby is hidden, so the
    /// switch can't be seen; skipping is enabled only once the video has loaded.
    /// </summary>
    void PrepareForPlay(bool enableSkipButton, int idx)
    {
        if (!isIntroManager && scr_PanelManager.Instance.blackSlider.isShown)
        {
            scr_PanelManager.Instance.blackSlider.HideSlider(true);
            _SliderWasHere = true;
        }
        if (!isIntroManager)
        {
            scr_GOList.Instance.GetCameraScript().cursor.SetCursor(scr_Cursor.CursorType.Hidden);
        }
        EnableBlackScreen(true);
        player.PrepareForPlay(videoNames[idx]);
        PauseGameSound();
        // The null check on GetLobby guards both the activeInHierarchy read here and the SetActive
        // call below.
        _LobbyWasActive = !isIntroManager && scr_GOList.Instance.GetLobby() && scr_GOList.Instance.GetLobby().activeInHierarchy;
        if (_LobbyWasActive)
        {
            scr_GOList.Instance.GetLobby().SetActive(false);
        }
        isPlaying = true;

        _BeenSkipped = false;
    }

    #endregion

    #region Debug Function

    /// <summary>
    /// Play video by index and faking cinematic ID
    /// </summary>
    /// <param name="idx"></param>
    public void PlayVideoByindex(bool enableSkipButton, int idx)
    {
        // Out-of-range indices log an error and play nothing, before anything is prepared.
        if (videoNames.Count <= idx)
        {
            Debug.LogError("Trying to play inexistant video : " + idx);
            return;
        }
        _CurrentlyPlayingIndex = idx;
        // The GameObject must be active before StartCoroutine, since non-intro managers deactivate
        // themselves in Start.
        gameObject.SetActive(true);
        StartCoroutine(PlayVideoByindexCo(enableSkipButton, idx));
    }

    IEnumerator PlayVideoByindexCo(bool enableSkipButton, int idx)
    {
        // Narrative audio is loaded before preparation so PlayCinematicAudio can start it once the
        // video is ready.
        LoF_AudioManager.Instance.LoadNarrative();
        PrepareForPlay(enableSkipButton, idx);
        // Waits one frame before polling, so the load begun in PrepareForPlay can register before
        // IsLoading is first checked.
        yield return null;
        while (player.IsLoading())
        {
            yield return null;
        }
        // The fade starts as playback begins, so the first frames of the video are shown through
        // the fading black.
        EnableBlackScreen(false, blackFade);
        EnableSkipButton(enableSkipButton);

        PlayVideo(idx);
    }

    #endregion


    #region Ending Video

    /// <summary>
    /// Reached on natural completion from the player or from ConfirmSkip; stats are recorded only
    /// on the first path.
    /// </summary>
    public void StopTheVideo()
    {
        if (!_BeenSkipped)
        {
            AddFinishedPlaying();
        }
        StopSubtitle();
        StartCoroutine(StopCo());
    }

    /// <summary>
    /// The lobby returns while the screen fades to black; player and narrative stop only once fully
    /// black, and the panel is cleared one frame after the listeners run.
    /// </summary>
    IEnumerator StopCo()
    {
        if (!isIntroManager && _LobbyWasActive && scr_GOList.Instance.GetLobby())
        {
            scr_GOList.Instance.GetLobby().SetActive(true);
        }
        EnableBlackScreen(true, 4);
        // Waits for the fade to black started by the line above; EnableBlackScreen stores that
        // coroutine in _BlackScreenCoroutine.
        yield return _BlackScreenCoroutine;
        player.Stop();
        LoF_AudioManager.Instance.StopCurrentNarrative();
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        EnableSkipButton(false);
        isPlaying = false;
        Fire_EndVideo_DelegateAction();
        yield return null;
        EnableBlackScreen(false);
        if (!isIntroManager)
        {
            scr_GOList.Instance.GetCameraScript().cursor.SetCursor(scr_Cursor.CursorType.Reset);
        }
    }

    #endregion

    #region Internal Functions

    /// <summary>
    /// Pauses the video and the narration audio together so the subtitles, which follow the
    /// narration position, stay in step.
    /// </summary>
    void PauseVideo(bool pause)
    {
        player.Pause(pause);
        PauseSubtitle(pause);
    }

    /// <summary>
    /// The index was checked against videoNames by PlayVideoByindex.
    /// </summary>
    void PlayVideo(int idx)
    {
        player.PlayVideo(videoNames[idx]);
        // The video index is cast straight to Cinematics, so videoNames must follow the enum's
        // order for the right narration and subtitles to play.
        PlayCinematicAudio((Cinematics)idx);
    }

    #region PlayingSounds

    /// <summary>
    /// Outside intro mode, silences music and current sounds and hides gameplay UI before the
    /// cutscene; nothing in this class undoes it.
    /// </summary>
    void PauseGameSound()
    {
        if (isIntroManager) return;

        LoF_AudioManager.Instance.Pause_CurrentMusic();
        LoF_AudioUtilities.PauseAllCurrentSounds(true);
        scr_PanelManager.Instance.HideGamePlayUIPanel(false);
    }

    void ResumeGameSound()
    {
        //maybe will never use
    }

    /// <summary>
    /// Maps each Cinematics value to its narration item; the intro manager plays only its own logo
    /// sound and starts no subtitles.
    /// </summary>
    void PlayCinematicAudio(Cinematics audio)
    {
        if (isIntroManager)
        {
            InternalPlayIntroSound();
            return;
        }

        switch (audio)
        {
            case Cinematics.Logo:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.mireDexLogo);
                break;
            case Cinematics.AeonBG2:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.AeonFates.aeonBG);
                break;
            case Cinematics.AeonFates2:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.AeonFates.fates2);
                break;
            case Cinematics.AeonFates3:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.AeonFates.fates3);
                break;
            case Cinematics.AeonFates4:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.AeonFates.fates4);
                break;
            case Cinematics.AeonFates5:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.AeonFates.fates5);
                break;
            case Cinematics.AeonFates6:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.AeonFates.fates6);
                break;
            case Cinematics.BigMoBG:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.BigMoFates.bg);
                break;
            case Cinematics.BigMoFates1:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.BigMoFates.fates1);
                break;
            case Cinematics.BigMoFates2:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.BigMoFates.fates2);
                break;
            case Cinematics.BigMoFates3:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.BigMoFates.fates3);
                break;
            case Cinematics.BigMoFates4:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.BigMoFates.fates4);
                break;
            case Cinematics.BigMoFates5:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.BigMoFates.fates5);
                break;
            case Cinematics.MukaiBG:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.MukaiFates.bg);
                break;
            case Cinematics.MukaiFates1:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.MukaiFates.fates1);
                break;
            case Cinematics.MukaiFates2:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.MukaiFates.fates2);
                break;
            case Cinematics.MukaiFates3:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.MukaiFates.fates3);
                break;
            case Cinematics.MukaiFates4:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.MukaiFates.fates4);
                break;
            case Cinematics.MukaiFates5:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.MukaiFates.fates5);
                break;
            case Cinematics.RasimovBG:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.RasimovFates.bg);
                break;
            case Cinematics.RasimovFates1:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.RasimovFates.fates1);
                break;
            case Cinematics.RasimovFates2:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.RasimovFates.fates2);
                break;
            case Cinematics.RasimovFates3:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.RasimovFates.fates3);
                break;
            case Cinematics.RasimovFates4:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.RasimovFates.fates4);
                break;
            case Cinematics.RasimovFates5:
                LoF_AudioManager.Instance.Play_Narrative(LoF_AudioManager.Instance.cinematicsAudio.RasimovFates.fates5);
                break;
            default:
                Debug.LogError("No sound for video : " + audio);
                break;
        }

        // Subtitles start for every cinematic except Logo and None, including unmapped ones;
        // StartNewPackage then finds no package and logs it.
        if (audio != Cinematics.Logo && audio != Cinematics.None)
        {
            subManager.StartNewPackage(audio);
        }
    }

    /// <summary>
    /// Loads the logo event when there is no valid instance yet, then starts it.
    /// </summary>
    void InternalPlayIntroSound()
    {
        if (mireDexLogo.eventInstance == null || mireDexLogo.eventInstance.Equals(null) || !mireDexLogo.eventInstance.isValid())
        {
            mireDexLogo.Load();
        }
        mireDexLogo.eventInstance.start();
    }

    #endregion

    void StartSubtitle()
    {
        if (isIntroManager) return;
    }

    /// <summary>
    /// Intro mode leaves subManager untouched, so it needs no subtitle manager assigned.
    /// </summary>
    void StopSubtitle()
    {
        if (isIntroManager) return;
        subManager.StopSubs();
    }

    /// <summary>
    /// Pauses only the narration audio; the subtitle timeline follows its position unless running
    /// on the internal timer.
    /// </summary>
    void PauseSubtitle(bool pause)
    {
        if (isIntroManager) return;
        LoF_AudioManager.Instance.PauseCurrentNarrative(pause);
    }

    #region Skipping Video

    /// <summary>
    /// Controls both input-driven skipping in Update and the on-screen skip button.
    /// </summary>
    public void EnableSkipButton(bool enable)
    {
        _CanSkip = enable;
        NGUITools.SetActive(skipButton.gameObject, enable);
    }

    /// <summary>
    /// The panel toggles, but the video is paused either way; closing normally goes through
    /// CancelSkip, which resumes.
    /// </summary>
    public void DisplaySkipOption()
    {
        // we received the call to open the menu
        bool skipPanelDisplay = !NGUITools.GetActive(skipVideoPanel.gameObject);

        // if we are about to display menu, trigger pause.
        if (skipPanelDisplay)
        {
            LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.pause, false);
        }

        NGUITools.SetActive(skipVideoPanel.gameObject, skipPanelDisplay);
        skipButton.gameObject.SetActive(!skipPanelDisplay);
        scr_GOList.Instance.GetCameraScript().cursor.SetCursor(scr_Cursor.CursorType.Reset);
        PauseVideo(true);
    }

    /// <summary>
    /// Call to cancel video skip popup.
    /// </summary>
    public void CancelSkip()
    {
        LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuBack, false);
        NGUITools.SetActive(skipVideoPanel.gameObject, false);
        skipButton.gameObject.SetActive(true);
        scr_GOList.Instance.GetCameraScript().cursor.SetCursor(scr_Cursor.CursorType.Hidden);
        PauseVideo(false);
    }

    /// <summary>
    /// Call to confirm video skip.
    /// </summary>
    public void ConfirmSkip()
    {
        LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.menuSpecialButtonClick, false);
        skipVideoPanel.gameObject.SetActive(false);

        // Index 9 also reports the skip to scr_Analytic through TutoIntroSkip.
        if (_CurrentlyPlayingIndex == 9)
        {
            scr_Analytic.Instance.TutoIntroSkip(true);
        }
        // Must be set before StopTheVideo, which reads it to skip recording stats.
        _BeenSkipped = true;
        StopTheVideo();
    }

    public void ShowHideSkipLabel(bool show)
    {
        skipLabel.SetActive(show);
    }

    #endregion

    #region StatsMonitoring

    /// <summary>
    /// Maps video indices to a character and a clip: index 2 is Aeon BG, 4 to 8 are Aeon 1 to 5, 11
    /// to 16 BigMo, 17 to 22 Mukai, 23 to 28 Rasimov; other indices record nothing.
    /// </summary>
    void AddFinishedPlaying()
    {
        switch (_CurrentlyPlayingIndex)
        {
            //aeon
            case 2:
                SetVideoFinished("Aeon", "BG", true);
                break;
            case 4:
                SetVideoFinished("Aeon", "1");
                break;
            case 5:
                SetVideoFinished("Aeon", "2");
                break;
            case 6:
                SetVideoFinished("Aeon", "3");
                break;
            case 7:
                SetVideoFinished("Aeon", "4");
                break;
            case 8:
                SetVideoFinished("Aeon", "5");
                break;
            //bigmo
            case 11:
                SetVideoFinished("BigMo", "BG", true);
                break;
            case 12:
                SetVideoFinished("BigMo", "1");
                break;
            case 13:
                SetVideoFinished("BigMo", "2");
                break;
            case 14:
                SetVideoFinished("BigMo", "3");
                break;
            case 15:
                SetVideoFinished("BigMo", "4");
                break;
            case 16:
                SetVideoFinished("BigMo", "5");
                break;
            //mukai
            case 17:
                SetVideoFinished("Mukai", "BG", true);
                break;
            case 18:
                SetVideoFinished("Mukai", "1");
                break;
            case 19:
                SetVideoFinished("Mukai", "2");
                break;
            case 20:
                SetVideoFinished("Mukai", "3");
                break;
            case 21:
                SetVideoFinished("Mukai", "4");
                break;
            case 22:
                SetVideoFinished("Mukai", "5");
                break;
            //Rasimov
            case 23:
                SetVideoFinished("Rasimov", "BG", true);
                break;
            case 24:
                SetVideoFinished("Rasimov", "1");
                break;
            case 25:
                SetVideoFinished("Rasimov", "2");
                break;
            case 26:
                SetVideoFinished("Rasimov", "3");
                break;
            case 27:
                SetVideoFinished("Rasimov", "4");
                break;
            case 28:
                SetVideoFinished("Rasimov", "5");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The save key joins character and video, e.g. "Mukai" and "3" give "Mukai3"; only the first
    /// finish increments a stat, so replays don't count twice.
    /// </summary>
    void SetVideoFinished(string character, string video, bool isBG = false)
    {
        if (!scr_SaveManager.instance.GetBool(character + video, false))
        {
            scr_SaveManager.instance.SetBool(character + video, true);

            if (isBG)
            {
                scr_StatsManager.Instance.AddStat("BackgroundViewed", 1);
            }
            else
            {
                scr_StatsManager.Instance.AddStat("FateViewed_" + character, 1);
            }
        }

        // The total is rewritten on every call, including replays and backstory clips, which never
        // change it.
        scr_StatsManager.Instance.SetStat("SteamStats_TotalFateViewed", GetTotalFateViewed());
    }

    /// <summary>
    /// Sums the four global per-character fate counts; backstory views go to BackgroundViewed and
    /// are not included.
    /// </summary>
    int GetTotalFateViewed()
    {
        int total = scr_StatsManager.Instance.GetStat("FateViewed_Aeon", achievementPeriod.Global, CharacterEnum.All);
        total += scr_StatsManager.Instance.GetStat("FateViewed_BigMo", achievementPeriod.Global, CharacterEnum.All);
        total += scr_StatsManager.Instance.GetStat("FateViewed_Mukai", achievementPeriod.Global, CharacterEnum.All);
        total += scr_StatsManager.Instance.GetStat("FateViewed_Rasimov", achievementPeriod.Global, CharacterEnum.All);
        return total;
    }
    #endregion
    #endregion

    #region Black Screen Handling

    /// <summary>
    /// Sets alpha instantly: 1 is fully black, 0 is clear.
    /// </summary>
    public void EnableBlackScreen(bool enable)
    {
        blackPanel.alpha = enable ? 1 : 0;
    }

    /// <summary>
    /// The fade currently running, kept so a new fade can stop it and StopCo can yield on it.
    /// </summary>
    Coroutine _BlackScreenCoroutine;

    /// <summary>
    /// Stops any fade in progress first so two coroutines never write blackPanel.alpha at once.
    /// </summary>
    public void EnableBlackScreen(bool enable, float fadeRate)
    {
        if (_BlackScreenCoroutine != null)
        {
            StopCoroutine(_BlackScreenCoroutine);
        }
        _BlackScreenCoroutine = StartCoroutine(enable ? ShowBlackScreen(fadeRate) : HideBlackScreen(fadeRate));
    }

    IEnumerator ShowBlackScreen(float fadeRate)
    {
        // t is seeded from the current alpha, so on an already black panel t is 1 and the loop
        // does not run.
        float t = Mathf.Sqrt(blackPanel.alpha);

        while (t < 1)
        {
            // RealTime.deltaTime keeps the fade running while the game is paused; fadeRate 4
            // crosses the full range in about 0.25 s.
            t += RealTime.deltaTime * fadeRate;
            blackPanel.alpha = LoF.MyExtensions.Get(LoF.CurveType.FakeSqrt, t);
            yield return null;
        }
    }

    IEnumerator HideBlackScreen(float fadeRate)
    {
        // Starting from a clear panel gives t = 0, so the hide loop ends at once.
        float t = Mathf.Sqrt(blackPanel.alpha);
        while (t > 0)
        {
            t -= RealTime.deltaTime * fadeRate;
            blackPanel.alpha = LoF.MyExtensions.Get(LoF.CurveType.FakeSqrt, t);
            yield return null;
        }
    }

    #endregion
}
