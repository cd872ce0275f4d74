// Stand-in for the Unity engine: RuntimeAnimatorController, which lists its clips.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}
}
