// Stand-in for the Unity engine: the enum HideFlags.
namespace UnityEngine
{
	[System.Flags]
	public enum HideFlags
	{
		None = 0
	}
}
