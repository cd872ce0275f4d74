// Stand-in for the Unity engine: the enum TextureFormat.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3, RGBA32 = 4
	}
}
