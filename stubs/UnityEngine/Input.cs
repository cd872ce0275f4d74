// Stand-in for the Unity engine: Input. There is no touch screen or keyboard here: no touches, no keys.
namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount { get { return 0; } }

		public static bool multiTouchEnabled { get; set; } = true;

		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

		public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }

		public static float GetAxis(string axisName) { return 0f; }

		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
