// Stand-in for the Unity engine: the enum RenderMode.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace
	}
}
