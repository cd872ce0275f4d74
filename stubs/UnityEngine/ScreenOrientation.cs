// Stand-in for the Unity engine: the enum ScreenOrientation.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5
	}
}
