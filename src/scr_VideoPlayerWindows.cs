/*
 * Plays one video at a time through AVPro Windows Media, loading it from a Windows folder under
 * StreamingAssets by name or by index into the videos list. The movie object is created lazily on
 * first load and disposed on Stop, on a failed load or on destroy. Each frame Update drives the
 * movie. When the movie finishes, it pauses the movie and raises OnPlaybackCompleted.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class scr_VideoPlayerWindows : MonoBehaviour
{
    private AVProWindowsMedia _MoviePlayer;
    public AVProWindowsMediaMovie.ColourFormat colourFormat = AVProWindowsMediaMovie.ColourFormat.YCbCr_HD;
    public bool ignoreFlips = true;
    public bool useDisplaySync = false;
    public FilterMode textureFilterMode = FilterMode.Bilinear;
    public TextureWrapMode textureWrapMode = TextureWrapMode.Clamp;

    public List<string> videos;

    /// <summary>
    /// Starts with an empty handler so Update can invoke it without a null check.
    /// </summary>
    public System.Action OnPlaybackCompleted = () => { };

    public Texture OutputTexture
    {
        get
        {
            if (_MoviePlayer != null)
            {
                return _MoviePlayer.OutputTexture;
            }
            return null;
        }
    }

    public AVProWindowsMedia MovieInstance
    {
        get
        {
            return _MoviePlayer;
        }
    }

    /// <summary>
    /// Rejects negative, out-of-range or empty entries with an error before any movie is created.
    /// </summary>
    public bool LoadMovie(int idx)
    {
        if (idx >= videos.Count || idx < 0 || string.IsNullOrEmpty(videos[idx]))
        {
            Debug.LogError("[AVProWindowsMedia] No Video at index " + idx);
            return false;
        }

        return LoadMovie(videos[idx]);
    }

    public bool LoadMovie(string videoName)
    {
        if (string.IsNullOrEmpty(videoName))
        {
            Debug.LogError("[AVProWindowsMedia] Missing video name");
            return false;
        }

        bool result = true;

        if (_MoviePlayer == null)
        {
            // The same AVPro instance is reused for later loads until UnloadMovie disposes it.
            _MoviePlayer = new AVProWindowsMedia();
        }

        //load from file
        {
            // Audio is enabled for every colour format except RGBA32.
            bool useAudio = (colourFormat != AVProWindowsMediaMovie.ColourFormat.RGBA32);
            string movieFilePath = GetFilePath(videoName);
            // On success looping is turned off, so the movie reaches its finished state; on
            // failure the instance is disposed and false is returned.
            if (_MoviePlayer.StartVideo(movieFilePath, useAudio, colourFormat == AVProWindowsMediaMovie.ColourFormat.YCbCr_HD, false, false, false, useDisplaySync, ignoreFlips, textureFilterMode, textureWrapMode))
            {
                _MoviePlayer.Loop = false;
            }
            else
            {
                Debug.LogError("[AVProWindowsMedia] Couldn't load movie " + videoName);
                UnloadMovie();
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Completion is detected here, not by the library: the movie must report both playing and
    /// finished.
    /// </summary>
    public void Update()
    {
        if (_MoviePlayer != null)
        {
            _MoviePlayer.Update(false);
            if (_MoviePlayer.IsPlaying && _MoviePlayer.IsFinishedPlaying)
            {
                // The pause comes before the callback, and the callback comes last, since a
                // handler may unload or destroy this player.
                _MoviePlayer.Pause();

                //important should be last line
                OnPlaybackCompleted();
            }
        }
    }

    public void Play()
    {
        if (_MoviePlayer != null)
        {
            _MoviePlayer.Play();
        }
    }

    public void Pause()
    {
        if (_MoviePlayer != null)
        {
            _MoviePlayer.Pause();
        }
    }

    public void Stop()
    {
        UnloadMovie();
    }

    #region Utilities

    public string GetFilePath(string videoName)
    {
        // "Intro" resolves to Application.streamingAssetsPath/Windows/Intro, with no extension
        // added.
        return Path.Combine(Application.streamingAssetsPath, Path.Combine("Windows", videoName));
    }

    #endregion


    #region UnityMethod

    public void OnDestroy()
    {
        UnloadMovie();
    }

    #endregion

    /// <summary>
    /// Safe to call repeatedly; after the first call _MoviePlayer is null and nothing further
    /// happens.
    /// </summary>
    public void UnloadMovie()
    {
        if (_MoviePlayer != null)
        {
            _MoviePlayer.Dispose();
            _MoviePlayer = null;
        }
    }
}
