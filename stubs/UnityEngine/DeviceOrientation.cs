// Stand-in for the Unity engine: the enum DeviceOrientation.
namespace UnityEngine
{
	public enum DeviceOrientation
	{
		Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown
	}
}
