// Stand-in for FMOD Studio (FMOD.Studio, FMODUnity): silent event instances whose timeline runs on unscaled time.
using UnityEngine;

namespace FMOD.Studio
{
	public enum PLAYBACK_STATE { PLAYING, STOPPED }

	// FMOD Studio 1.x style handle (a class). Nothing is heard; an event plays until stopped.
	public class EventInstance
	{
		public readonly string path;
		bool _Started;
		bool _Paused;
		float _Elapsed;
		float _Since;

		internal EventInstance(string path)
		{
			this.path = path;
		}

		bool Running
		{
			get { return _Started && !_Paused; }
		}

		float Position
		{
			get { return _Elapsed + (Running ? Time.unscaledTime - _Since : 0f); }
		}

		// Banks the running time before a state change.
		void Hold()
		{
			_Elapsed = Position;
			_Since = Time.unscaledTime;
		}

		// A handle made by RuntimeManager.CreateInstance stays valid (nothing releases it here).
		public bool isValid()
		{
			return true;
		}

		public void start()
		{
			_Started = true;
			_Elapsed = 0f;
			_Since = Time.unscaledTime;
		}

		public void stop()
		{
			Hold();
			_Started = false;
		}

		public void setPaused(bool paused)
		{
			Hold();
			_Paused = paused;
		}

		public void getPaused(out bool paused)
		{
			paused = _Paused;
		}

		public void getTimelinePosition(out int position)
		{
			position = (int)(Position * 1000f);
		}

		// As in FMOD, a paused event still reports PLAYING.
		public void getPlaybackState(out PLAYBACK_STATE state)
		{
			state = _Started ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
		}
	}
}

namespace FMODUnity
{
	public static class RuntimeManager
	{
		public static FMOD.Studio.EventInstance CreateInstance(string path)
		{
			return new FMOD.Studio.EventInstance(path);
		}
	}
}
