// Stand-in for the Unity engine: Debug. What the game logs is written to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }

		public static void DrawLine(Vector3 start, Vector3 end) { }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
