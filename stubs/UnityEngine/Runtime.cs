// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI): time, random, debug log, application, input, screen, scenes.
using System;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		// Kept in double so that waits of whole frames meet their deadline exactly.
		internal static double s_Time, s_UnscaledTime;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time => (float)s_Time;
		public static float unscaledTime => (float)s_UnscaledTime;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	// The whole state of the generator is seed: saving and restoring it replays the sequence.
	public static class Random
	{
		public static int seed { get; set; } = Engine.FixedSeed;

		static uint Next()
		{
			unchecked
			{
				seed = seed * 1103515245 + 12345;
			}
			return (uint)seed >> 8;
		}

		public static float value => Next() / 16777216f;

		public static int Range(int min, int max)
		{
			uint r = Next();
			return max <= min ? min : min + (int)((r * ((long)max - min)) >> 24);
		}

		public static float Range(float min, float max) => min + (max - min) * (Next() / 16777215f);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write("Log", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		static void Write(string kind, object message)
		{
			string line = kind + ": " + (message == null ? "Null" : message.ToString());
			Console.WriteLine(line);
			Engine.Logs.Add(line);
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string persistentDataPath => Engine.PersistentDataPath;

		// Sends OnApplicationQuit to every active behaviour; the host reads Engine.QuitRequested.
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit", null);
			Engine.QuitRequested = true;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.s_KeysDown.Contains(key);
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		L = 108,
	}

	public sealed class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text => m_Text;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	// Scenes hold nothing here: loading records the name and completes after one frame.
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			Engine.LoadedScenes.Add(sceneName);
			return new AsyncOperation { doneFrame = Time.frameCount + 1 };
		}
	}
}

namespace UnityEngine.UI
{
	// A namespace exists for `using UnityEngine.UI;` only if it declares a type; the game imports it and uses nothing.
	internal sealed class NamespaceMarker
	{
	}
}
