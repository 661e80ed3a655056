// Stand-in for the engine (UnityEngine): time, random numbers, log, application, screen and input.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, realNow;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
	}

	public static class Random
	{
		static System.Random rng;

		static Random() { Init(); }

		internal static void Init()
		{
			int s;
			string env = Environment.GetEnvironmentVariable("BASS_SEED");
			if (env == null || !int.TryParse(env.Trim(), out s)) s = Environment.TickCount;
			rng = new System.Random(s);
		}

		// 0..1 both included
		public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max > min ? min + rng.Next(max - min) : min; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
	}

	public static class Application
	{
		static string persistentPath;
		static Application() { loadedLevelName = ""; }
		/// <summary>
		/// Fixed values in this stub; Unity reports the real editor state and system language.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static string persistentDataPath
		{
			get
			{
				if (persistentPath == null)
				{
					string dir = Environment.GetEnvironmentVariable("BASS_SAVE_DIR");
					persistentPath = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
				}
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
		}

		internal static void ResetPaths() { persistentPath = null; }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		/// <summary>
		/// Only prints here; Unity opens the address.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL " + url); }
		/// <summary>
		/// Only sets a flag for the host here; Unity quits the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		static Screen() { width = 1280; height = 720; }
		/// <summary>
		/// Fullscreen and refresh rate are ignored here.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class RenderSettings
	{
		public static bool fog;
	}
}
