// Stand-in for AVPro Windows Media: a movie device that decodes nothing and plays for a set length of unscaled time.
using System.IO;
using UnityEngine;

public class AVProWindowsMedia
{
	// Length in seconds of every stand-in movie; a host or test may change it.
	public static float StandInLengthSeconds = 2f;
	public bool Loop;
	float _Clock;
	float _LastUpdate;

	// A blank texture named after the movie file (how a host tells which movie is loaded).
	public Texture OutputTexture { get; private set; }
	public bool IsPlaying { get; private set; }
	public bool IsFinishedPlaying { get; private set; }

	public bool StartVideo(string movieFilePath, bool useAudio, bool isYCbCrHD, bool a4, bool a5, bool a6, bool useDisplaySync, bool ignoreFlips, FilterMode textureFilterMode, TextureWrapMode textureWrapMode)
	{
		if (string.IsNullOrEmpty(movieFilePath))
		{
			return false;
		}
		OutputTexture = new Texture { name = Path.GetFileName(movieFilePath) };
		IsPlaying = false;
		IsFinishedPlaying = false;
		_Clock = 0f;
		return true;
	}

	// Advances the play clock by the unscaled time since the last Update while playing.
	public void Update(bool force)
	{
		float now = Time.unscaledTime;
		if (IsPlaying && !IsFinishedPlaying)
		{
			_Clock += now - _LastUpdate;
			if (_Clock >= StandInLengthSeconds)
			{
				if (Loop)
				{
					_Clock %= StandInLengthSeconds;
				}
				else
				{
					_Clock = StandInLengthSeconds;
					IsFinishedPlaying = true;
				}
			}
		}
		_LastUpdate = now;
	}

	public void Play()
	{
		IsPlaying = OutputTexture != null;
		_LastUpdate = Time.unscaledTime;
	}

	public void Pause()
	{
		IsPlaying = false;
	}

	public void Dispose()
	{
		IsPlaying = false;
		OutputTexture = null;
	}
}

public class AVProWindowsMediaMovie : MonoBehaviour
{
	public enum ColourFormat { RGBA32 = 0, YCbCr_SD = 1, YCbCr_HD = 2 }
}
