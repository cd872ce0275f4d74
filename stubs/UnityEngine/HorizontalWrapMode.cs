// Stand-in for the Unity engine: the enum HorizontalWrapMode.
namespace UnityEngine
{
	public enum HorizontalWrapMode
	{
		Wrap, Overflow
	}
}
