// Stand-in for the Unity engine (UnityEngine): Application (level loading records the level asked for; no scenes are loaded).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string persistent;
		public static string persistentDataPath
		{
			get
			{
				// Here the path defaults to a temp folder and can be set, whereas Unity's
				// persistentDataPath is read-only and fixed by the platform.
				if (persistent == null) persistent = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
				Directory.CreateDirectory(persistent);
				return persistent;
			}
			set { persistent = value; }
		}
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return false; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static string OpenedURL { get; private set; }
		public static bool QuitRequested { get; private set; }

		internal static void Reset() { loadedLevelName = ""; OpenedURL = null; QuitRequested = false; }

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
			loadedLevelName = name;
		}
		public static void OpenURL(string url) { OpenedURL = url; Debug.Log("OpenURL: " + url); }
		public static void Quit() { QuitRequested = true; Engine.SendToAll("OnApplicationQuit"); }
	}
}
