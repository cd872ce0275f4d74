// Stand-in for the Unity engine: AnimatorClipInfo.
namespace UnityEngine
{
	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get { return null; } }
	}
}
