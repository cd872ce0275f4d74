// Stand-in for the Unity engine: Input. There is no touch screen or keyboard here: no touches; a key is down only in the
// frame after the device sends it (PlayerLoop.KeyDown).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount { get { return 0; } }

		public static bool multiTouchEnabled { get; set; } = true;

		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

		public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }

		public static float GetAxis(string axisName) { return 0f; }

		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
	}
}
