// Stand-in for the Unity engine: Time. Game time advances by a fixed step each frame of PlayerLoop (scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_DeltaTime;
		internal static int s_FrameCount;

		public static float time { get { return s_Time; } }

		public static float deltaTime { get { return s_DeltaTime; } }

		public static float timeScale { get; set; } = 1f;
	}
}
