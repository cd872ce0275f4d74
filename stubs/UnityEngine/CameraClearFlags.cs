// Stand-in for the Unity engine: the enum CameraClearFlags.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4
	}
}
