/*
 * Thin wrapper over an MPMP component, used on every platform: Init activates the iOS player
 * object and takes its MPMP. PrepareForPlay loads the file and IsLoading reports progress.
 * PlayVideo starts playback and subscribes to completion, which is forwarded to
 * scr_VideoManager.StopTheVideo.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Raw Class to Play videos
/// </summary>
public class scr_VideoPlayerInterface : MonoBehaviour
{
    #region Variable

    public GameObject videoPlayerIOS;
    public GameObject videoPlayerPC;

    monoflow.MPMP multiPlayer;

    public string pcPath;
    public string iosPath;
    public string pcExt;
    public string iosExt;

    bool _Initialized;
    bool _NoPlayer;

    #endregion

    #region Event Functions

    /// <summary>
    /// Both player objects start inactive; Init switches on only the iOS one.
    /// </summary>
    private void Awake()
    {
        videoPlayerPC.SetActive(false);
        videoPlayerIOS.SetActive(false);
    }

    private void Start()
    {
        _NoPlayer = !Init();

        if (_NoPlayer)
        {
            Debug.LogWarning("No VideoPlayer for this Device :: " + Application.platform);
        }
    }

    #endregion

    #region Functions

    /// <summary>
    /// _Initialized is set before the component lookup, so later calls return true without checking
    /// again.
    /// </summary>
    bool Init()
    {
        if (_Initialized)
        {
            return true;
        }
        _Initialized = true;

        videoPlayerIOS.SetActive(true);
        multiPlayer = videoPlayerIOS.GetComponent<monoflow.MPMP>();
        return multiPlayer != null;
    }

    public void PrepareForPlay(string videoName)
    {
        Debug.Log("Preparing Video : " + videoName);

        if (!_Initialized)
        {
            Init();
        }

        multiPlayer.gameObject.SetActive(true);
        // The path is just the name plus iosExt; no folder is added.
        multiPlayer.Load(GetFilePath(videoName));
    }

    public bool IsLoading()
    {
        return multiPlayer.IsLoading();
    }

    public void PlayVideo(string videoName)
    {
        Debug.Log("Starting Video : " + videoName);

        if (!_Initialized)
        {
            Init();
        }

        multiPlayer.Play();
        // Removing the handler before adding it keeps exactly one subscription when PlayVideo is
        // called again, for example on resume.
        multiPlayer.OnPlaybackCompleted -= VideoEnded;
        multiPlayer.OnPlaybackCompleted += VideoEnded;
    }

    public void Pause(bool pause)
    {
        if (pause)
        {
            multiPlayer.Pause();
        }
        else
        {
            multiPlayer.Play();
        }
    }

    /// <summary>
    /// Pauses and deactivates the player object instead of unloading; the next PrepareForPlay
    /// reactivates it and loads again.
    /// </summary>
    public void Stop()
    {
        StartCoroutine(StopCo());
    }

    IEnumerator StopCo()
    {
        multiPlayer.Pause();
        multiPlayer.gameObject.SetActive(false);
        yield return null;
    }

    #endregion

    string GetPlatformPath()
    {
        return iosPath;
    }

    string GetExtension()
    {
        return iosExt;
    }

    /// <summary>
    /// Full File Path 
    /// </summary>
    /// <param name="videoName">Video name without extension</param>
    /// <returns></returns>
    string GetFilePath(string videoName)
    {
        return videoName + GetExtension();
    }

    /// <summary>
    /// called when we reached end of file from MPMP
    /// </summary>
    void VideoEnded(monoflow.MPMP mpmp)
    {
        VideoEnded();
    }

    /// <summary>
    /// Unsubscribes first so a late completion event can't trigger a second StopTheVideo for the
    /// same video.
    /// </summary>
    public void VideoEnded()
    {
        multiPlayer.OnPlaybackCompleted -= VideoEnded;
        scr_VideoManager.Instance.StopTheVideo();
    }
}
