// Stand-in for the Unity engine: Screen, whose size and density the start sets.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static float dpi { get; set; } = 320f;

		public static int sleepTimeout { get; set; }

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
}
