// Stand-in for the Unity engine: the enum TouchPhase.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}
}
