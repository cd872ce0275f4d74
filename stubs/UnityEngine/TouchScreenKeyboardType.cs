// Stand-in for the Unity engine: the enum TouchScreenKeyboardType.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default
	}
}
