// Stand-in for the Unity engine: the enum KeyCode.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97
	}
}
