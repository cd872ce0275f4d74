// Stand-in for the Unity engine: the enum SpriteMeshType.
namespace UnityEngine
{
	public enum SpriteMeshType
	{
		FullRect, Tight
	}
}
