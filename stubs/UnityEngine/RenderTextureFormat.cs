// Stand-in for the Unity engine: the enum RenderTextureFormat.
namespace UnityEngine
{
	public enum RenderTextureFormat
	{
		ARGB32 = 0, RGB565 = 4, Default = 7
	}
}
