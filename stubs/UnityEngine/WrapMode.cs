// Stand-in for the Unity engine: the enum WrapMode.
namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0, Once = 1, Loop = 2
	}
}
