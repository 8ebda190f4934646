// Unity engine stand-in: Application on a desktop player (LinuxPlayer), Screen, QualitySettings, SystemInfo.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, Android = 11, LinuxPlayer = 13 }
	public enum ScreenOrientation { Unknown = 0, LandscapeLeft = 3 }

	public static class Application
	{
		static string s_PersistentDataPath;

		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		/// <summary>
		/// Always LinuxPlayer, whatever machine runs it; Unity reports the platform it really runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string productName { get; set; } = "Game";
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Where PlayerPrefs and the game's files are kept: GAME_DATA_PATH, or ~/.local/share/&lt;product&gt;.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					s_PersistentDataPath = string.IsNullOrEmpty(env)
						? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName) : env;
				}
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
			// Unity's persistentDataPath has no setter; here setting it replaces the path and
			// reloads PlayerPrefs.
			set { s_PersistentDataPath = value; PlayerPrefs.Reload(); }
		}

		/// <summary>Opens nothing on this player: the URL is printed, and kept for whoever checks it.</summary>
		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}

		public static string LastOpenedURL { get; private set; }

		public static void Quit() { EngineLoop.Quit(); }

		[Obsolete] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		[Obsolete] public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		[Obsolete] public static int loadedLevel { get { return EngineLoop.CurrentSceneIndex; } }

		internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		/// <summary>
		/// The refresh rate is fixed at 60 here; Unity reports the display's rate.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class QualitySettings
	{
		public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static int s_Level = 3;
		public static void SetQualityLevel(int index) { s_Level = Mathf.Clamp(index, 0, names.Length - 1); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed 4096 MB; Unity reports the machine's memory.
		/// </summary>
		public static int systemMemorySize { get { return 4096; } }
	}
}
