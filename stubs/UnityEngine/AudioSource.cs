// Stand-in for the Unity engine: AudioSource. It keeps whether it plays; no sound is made.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }
	}
}
