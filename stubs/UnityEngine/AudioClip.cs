// Stand-in for the Unity engine: AudioClip; nothing is played.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
