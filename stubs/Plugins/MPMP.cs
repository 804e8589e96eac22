// Stand-in for MPMP (monoflow): a media player component that decodes nothing and plays for a set length of unscaled time.
using System;
using UnityEngine;

namespace monoflow
{
	public class MPMP : MonoBehaviour
	{
		// Length in seconds of every stand-in video; a host or test may change it.
		public static float StandInLengthSeconds = 2f;
		public event Action<MPMP> OnPlaybackCompleted;
		// The path given to the last Load (how a host tells which video is loaded).
		public string videoPath { get; private set; }
		bool _Loading;
		int _LoadFrame;
		bool _Playing;
		float _Clock;

		// Loading takes one frame: it ends in the first Update of a later frame.
		public void Load(string path)
		{
			videoPath = path;
			_Loading = true;
			_LoadFrame = Time.frameCount;
			_Playing = false;
			_Clock = 0f;
		}

		public bool IsLoading()
		{
			return _Loading;
		}

		// Playing a finished video starts it again.
		public void Play()
		{
			if (_Clock >= StandInLengthSeconds)
			{
				_Clock = 0f;
			}
			_Playing = videoPath != null;
		}

		public void Pause()
		{
			_Playing = false;
		}

		void Update()
		{
			if (_Loading)
			{
				if (Time.frameCount <= _LoadFrame)
				{
					return;
				}
				_Loading = false;
			}
			if (!_Playing)
			{
				return;
			}
			_Clock += Time.unscaledDeltaTime;
			if (_Clock >= StandInLengthSeconds)
			{
				_Playing = false;
				if (OnPlaybackCompleted != null)
				{
					OnPlaybackCompleted(this);
				}
			}
		}
	}
}
