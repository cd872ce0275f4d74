// Stand-in for the Spine runtime: TrackEntry, an animation set or queued on a track of an AnimationState, with its
// time on the track; Complete is raised each time it reaches its end (each loop, when looping).
namespace Spine
{
	public class TrackEntry
	{
		internal Animation animation;
		internal TrackEntry next;
		internal int trackIndex;
		internal bool loop;
		internal float delay, trackTime;
		internal float trackLast = -1f, animationLast = -1f;

		public event AnimationState.TrackEntryDelegate Complete;

		public Animation Animation { get { return animation; } }

		internal void OnComplete() { if (Complete != null) Complete(this); }

		// The time within the animation: wrapped when looping, else held at its end.
		internal float AnimationTime
		{
			get
			{
				float duration = animation.duration;
				if (loop) return duration == 0f ? 0f : trackTime % duration;
				return trackTime < duration ? trackTime : duration;
			}
		}
	}
}
