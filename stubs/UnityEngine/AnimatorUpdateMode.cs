// Stand-in for the Unity engine: the enum AnimatorUpdateMode.
namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal, AnimatePhysics, UnscaledTime
	}
}
