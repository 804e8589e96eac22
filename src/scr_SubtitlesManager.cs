/*
 * Shows timed subtitle lines for a cutscene, taking the current time from the narration audio
 * position or from its own timer. A package is picked by list index or by Cinematics ID.
 * WaitForNextLine and StopCurrentLine then hand off to each other. The first waits for a line's
 * start time and shows it through StartNextLine. The second waits for the line's end time, clears
 * the label, and either queues the next line or resets. Update refreshes currentTime each frame
 * through CheckTimer, and that is the only value these coroutines poll. ResetManager clears all
 * state and stops every coroutine, so any new start or a disable cancels whatever was running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scr_SubtitlesManager : MonoBehaviour
{
    /// <summary>
    /// Extra width in pixels added to the label's printed width when sizing the background sprite;
    /// a printed width of 300 with sideBuffer 40 gives a 340-pixel sprite.
    /// </summary>
    public int sideBuffer;

    public UISprite underSubSprite;
    public UILabel subsLabel;
    /// <summary>
    /// When set, CheckTimer switches to the internal timer even if the narration position is
    /// available.
    /// </summary>
    public bool forceInternal;
    /// <summary>
    /// Chooses Time.deltaTime over Time.unscaledDeltaTime for the internal timer, so with it on a
    /// time scale of 0 freezes the subtitles.
    /// </summary>
    public bool useScaledTime;

    public bool showTime;
    public UILabel timeLabel;

    /// <summary>
    /// Mirrored onto videoButtons every frame in Update, even while no package is playing.
    /// </summary>
    public bool debugVideos;
    public GameObject videoButtons;

    #region SubPackages

    /// <summary>
    /// Should only be populated with LoF_SubtitlePackage
    /// You can either hard code them here or fill them in the code when creating your package
    /// </summary>
    public List<LoF_SubtitlePackage> subsPackages;

    #endregion

    #region Debug

    //these are the currentTime and the current line only for debug purpose
    //there will be no reason to read those in normal operation
    public bool internalTimerPaused;

    /// <summary>
    /// Milliseconds into the current package; compared against each line's posTimeline (show) and
    /// deathTimeline (hide).
    /// </summary>
    public int currentTime;

    #endregion



    #region Private Variables

    int _CurrentLineIndex;
    LoF_SubtitlePackage _CurrentPackage;
    LoF_SubtitleLine _NextLine;
    LoF_SubtitleLine _CurrentLine;

    /// <summary>
    /// Seconds elapsed since the last reset, used only when the internal timer is the time source.
    /// </summary>
    float _InternalTimer;
    bool _IsOnInternalTimer;
    /// <summary>
    /// Gates the per-frame timer, sprite and time-label work in Update; ResetManager clears it.
    /// </summary>
    bool _IsPlaying;

    #endregion

    #region Event Functions

    /// <summary>
    /// Clears labels and stops all line coroutines so nothing resumes with stale state when
    /// re-enabled.
    /// </summary>
    void OnDisable()
    {
        ResetManager();
    }

    // Update is called once per frame
    void Update()
    {
        if (videoButtons != null && NGUITools.GetActive(videoButtons) != debugVideos)
        {
            videoButtons.SetActive(debugVideos);
        }

        if (!_IsPlaying)
        {
            return;
        }

        // currentTime is refreshed before the timer is advanced, so the coroutines see this
        // frame's value, which trails the accumulated internal time by one frame.
        CheckTimer();

        bool hasSubtitle = subsLabel.text != string.Empty;
        if (hasSubtitle)
        {
            // Sized only while text is present; an empty label would otherwise shrink the sprite
            // to just sideBuffer.
            underSubSprite.width = (int)(subsLabel.printedSize.x) + sideBuffer;
        }

        if (NGUITools.GetActive(underSubSprite) != hasSubtitle)
        {
            NGUITools.SetActive(underSubSprite.gameObject, hasSubtitle);
        }

        if (NGUITools.GetActive(timeLabel) != showTime)
        {
            timeLabel.gameObject.SetActive(showTime);
        }

        // internalTimerPaused stops only the internal clock; the narration position still drives
        // currentTime when that is the source.
        if (!internalTimerPaused)
        {
            if (!useScaledTime)
            {
                _InternalTimer += Time.unscaledDeltaTime;
            }
            else
            {
                _InternalTimer += Time.deltaTime;
            }
        }
    }

    #endregion

    #region Public Functions

    public void StopSubs()
    {
        ResetManager();
    }

    /// <summary>
    /// ResetManager leaves _IsPlaying false, so Update skips its sprite handling and the coroutine
    /// alone shows and hides the background.
    /// </summary>
    public void StartSingleLine(string textKey, float delay)
    {
        ResetManager();
        StartCoroutine(ShowSingleLineCo(textKey, delay));
    }

    IEnumerator ShowSingleLineCo(string textKey, float delay)
    {
        subsLabel.text = Localization.Get(textKey);
        subsLabel.MarkAsChanged();
        underSubSprite.width = (int)(subsLabel.printedSize.x) + sideBuffer;
        underSubSprite.gameObject.SetActive(true);
        // WaitForSeconds uses scaled time, so delay is in scaled seconds and stretches or freezes
        // with Time.timeScale.
        yield return new WaitForSeconds(delay);
        underSubSprite.gameObject.SetActive(false);
        subsLabel.text = string.Empty;
        subsLabel.MarkAsChanged();
    }

    /// <summary>
    /// Start subs by index
    /// The command you want is located in subsPackages
    /// </summary>
    /// <param name="packageIndex">Index of package you want in subsPackages list</param>
    public void StartNewPackage(int packageIndex)
    {
        // _IsPlaying is set before validation, so an out-of-range index or a null entry leaves the
        // manager ticking with no package.
        ResetManager();
        _IsPlaying = true;
        if (subsPackages.Count <= packageIndex)
        {
            Debug.Log("Package index out of bound!");
            return;
        }

        _CurrentPackage = subsPackages[packageIndex];
        if (_CurrentPackage == null)
        {
            Debug.Log("No package found!");
            return;
        }
        // _CurrentLineIndex is 0 after the reset, so this is the first line; its posTimeline sets
        // when the chain begins.
        _NextLine = GetNextLine();
        StartCoroutine(WaitForNextLine(_NextLine.posTimeline));
    }

    /// <summary>
    /// Find and start subs by Cinematics name eg: Cinematics.AeonBG2
    /// </summary>
    /// <param name="audioID"></param>
    public void StartNewPackage(Cinematics audioID)
    {
        ResetManager();
        _IsPlaying = true;

        //special case to force internal timer from Intro State
        if (audioID == Cinematics.Intro)
        {
            // The intro always runs on the internal timer, whatever CheckTimer would read from the
            // narration.
            _IsOnInternalTimer = true;
        }
        _CurrentPackage = FindPackage(audioID);
        if (_CurrentPackage == null)
        {
            Debug.Log("No package found!");
            return;
        }
        _NextLine = GetNextLine();
        StartCoroutine(WaitForNextLine(_NextLine.posTimeline));
    }

    #endregion

    #region Coroutines

    /// <summary>
    /// Linear search that returns the first package whose cinematicID matches, or null when none
    /// does.
    /// </summary>
    LoF_SubtitlePackage FindPackage(Cinematics audioID)
    {
        for (int i = 0; i < subsPackages.Count; i++)
        {
            if (subsPackages[i].cinematicID == audioID)
            {
                return subsPackages[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null once the index passes the last line; StopCurrentLine treats that null as the
    /// end of the package.
    /// </summary>
    LoF_SubtitleLine GetNextLine()
    {
        if (_CurrentPackage == null)
        {
            return null;
        }
        if (_CurrentLineIndex >= _CurrentPackage.lines.Count)
        {
            return null;
        }
        return _CurrentPackage.lines[_CurrentLineIndex];
    }

    void StartNextLine()
    {
        _CurrentLineIndex++;
        _CurrentLine = _NextLine;
        _NextLine = GetNextLine();
        subsLabel.text = Localization.Get(_CurrentLine.localizationKey);
        subsLabel.MarkAsChanged();
        StartCoroutine(StopCurrentLine(_CurrentLine.deathTimeline));
    }

    /// <summary>
    /// Polls each frame until currentTime reaches deathTimeline; a line with deathTimeline 4000 is
    /// cleared on the first frame at or past 4000 ms.
    /// </summary>
    IEnumerator StopCurrentLine(int deathTimeline)
    {
        while (currentTime < deathTimeline)
        {
            yield return null;
        }
        ResetLabels();
        if (_NextLine != null)
        {
            StartCoroutine(WaitForNextLine(_NextLine.posTimeline));
        }
        else
        {
            // After the last line the whole manager resets, which also hides the sprite and time
            // label.
            ResetManager();
        }
    }


    /// <summary>
    /// Polls each frame; a line with posTimeline 1500 appears on the first frame where currentTime
    /// is at least 1500 ms.
    /// </summary>
    IEnumerator WaitForNextLine(int birthTimeline)
    {
        while (currentTime < birthTimeline)
        {
            yield return null;
        }

        StartNextLine();
    }

    void ResetLabels()
    {
        subsLabel.text = string.Empty;
        subsLabel.MarkAsChanged();
        timeLabel.text = "0";
        timeLabel.MarkAsChanged();
    }

    /// <summary>
    /// Every start path begins here and every finished package ends here, so playback state never
    /// carries over between packages.
    /// </summary>
    void ResetManager()
    {
        ResetLabels();
        currentTime = 0;
        _InternalTimer = 0;
        _IsOnInternalTimer = false;
        _CurrentLineIndex = 0;
        _NextLine = null;
        _CurrentLine = null;
        _CurrentPackage = null;
        _IsPlaying = false;
        internalTimerPaused = false;

        if (NGUITools.GetActive(underSubSprite))
            underSubSprite.gameObject.SetActive(false);
        if (NGUITools.GetActive(timeLabel))
            timeLabel.gameObject.SetActive(false);

        if (videoButtons != null && videoButtons.activeInHierarchy)
        {
            videoButtons.SetActive(false);
        }

        // Cancels any pending WaitForNextLine, StopCurrentLine or single-line coroutine started on
        // this component.
        StopAllCoroutines();
    }

    /// <summary>
    /// Picks the time source for currentTime in milliseconds: the narration position while
    /// available, otherwise the internal timer.
    /// </summary>
    void CheckTimer()
    {
        if (!_IsOnInternalTimer)
        {
            currentTime = LoF_AudioManager.Instance.GetCurrentNarrativeTimePos();

            // A position of -1 from the audio manager, or forceInternal, switches to the internal
            // timer for the rest of this package.
            _IsOnInternalTimer = currentTime == -1 || forceInternal;
            if (_IsOnInternalTimer)
            {
                // Converts seconds to milliseconds with truncation; an internal timer of 2.5 s
                // gives 2500.
                currentTime = (int)(_InternalTimer * 1000);
            }
        }
        else
        {
            currentTime = (int)(_InternalTimer * 1000);
        }
    }

    #endregion

    /// <summary>
    /// Button handler that reads the video index from the sender's GameObject name and plays it
    /// with skipping enabled.
    /// </summary>
    public void PlayVideo1(GameObject sender)
    {
        int idx = 0;
        // TryParse sets idx to 0 when the name is not a number, so such a sender plays video 0.
        int.TryParse(sender.name, out idx);
        scr_VideoManager.Instance.PlayVideoByindex(true, idx);
    }

}
