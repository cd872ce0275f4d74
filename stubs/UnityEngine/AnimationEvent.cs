// Stand-in for the Unity engine: AnimationEvent, a function called at a time of a clip.
namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public string functionName { get; set; }

		public float time { get; set; }
	}
}
