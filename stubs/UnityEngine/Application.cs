// Stand-in for the Unity engine: Application. The paths are settings that the start (or a test) sets before the game runs.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-persistent");

		public static string temporaryCachePath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-cache");

		public static string dataPath { get; set; } = AppContext.BaseDirectory;

		public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		// The folder that Resources.Load reads from.
		public static string resourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static string identifier { get; set; } = "com.example.game";

		public static string version { get; set; } = "1.0";

		public static bool isEditor { get { return false; } }

		public static int targetFrameRate { get; set; } = -1;

		// Nothing is opened here: the URL is logged.
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		// OnApplicationQuit to every script, then the loop stops.
		public static void Quit() { PlayerLoop.SendToAll("OnApplicationQuit", null); PlayerLoop.Stop(); }
	}
}
