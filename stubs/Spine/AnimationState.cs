// Stand-in for the Spine runtime: AnimationState, the animations playing on the tracks of a skeleton. Update moves
// each track's time on; Apply raises Complete (on the entry, then on the state) when an entry reaches its end, and
// starts the entry queued after it once its delay is spent. An animation name the skeleton's data does not hold
// plays as an animation of that name that lasts no time (there are no skeleton files here to hold it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		readonly SkeletonData m_Data;
		readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();
		// Entries replaced by their queued next entry since the last Apply: their last Complete is still due.
		readonly List<TrackEntry> m_Ended = new List<TrackEntry>();

		public event TrackEntryDelegate Complete;

		internal AnimationState(SkeletonData data) { m_Data = data; }

		public float TimeScale { get; set; } = 1f;

		public TrackEntry GetCurrent(int trackIndex) { return trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null; }

		Animation Find(string animationName)
		{
			if (animationName == null) throw new ArgumentNullException("animationName");
			return m_Data.FindAnimation(animationName) ?? new Animation(animationName, 0f);
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) { return SetAnimation(trackIndex, Find(animationName), loop); }

		// Plays the animation on the track now, in place of what it played and had queued.
		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null) throw new ArgumentNullException("animation");
			var entry = NewEntry(trackIndex, animation, loop);
			while (m_Tracks.Count <= trackIndex) m_Tracks.Add(null);
			m_Tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) { return AddAnimation(trackIndex, Find(animationName), loop, delay); }

		// Queues the animation after the last one of the track. A delay of 0 or less counts from the end of the last
		// one's current loop; a positive delay from its start.
		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
		{
			if (animation == null) throw new ArgumentNullException("animation");
			var last = GetCurrent(trackIndex);
			if (last == null)
			{
				var first = SetAnimation(trackIndex, animation, loop);
				first.delay = delay;
				return first;
			}
			while (last.next != null) last = last.next;
			var entry = NewEntry(trackIndex, animation, loop);
			if (delay <= 0f)
			{
				float duration = last.animation.duration;
				delay = duration != 0f ? delay + duration * (1 + (int)(Math.Max(0f, last.trackTime) / duration)) : 0f;
			}
			entry.delay = delay;
			last.next = entry;
			return entry;
		}

		static TrackEntry NewEntry(int trackIndex, Animation animation, bool loop)
		{
			return new TrackEntry { trackIndex = trackIndex, animation = animation, loop = loop };
		}

		public void ClearTracks()
		{
			m_Tracks.Clear();
			m_Ended.Clear();
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < m_Tracks.Count) m_Tracks[trackIndex] = null;
			m_Ended.RemoveAll(e => e.trackIndex == trackIndex);
		}

		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < m_Tracks.Count; i++)
			{
				var current = m_Tracks[i];
				if (current == null) continue;
				float step = delta;
				if (current.delay > 0f)
				{
					current.delay -= step;
					if (current.delay > 0f) continue;
					step = -current.delay;
					current.delay = 0f;
				}
				current.trackTime += step;
				var next = current.next;
				if (next != null && current.trackTime - next.delay >= 0f)
				{
					next.trackTime = current.trackTime - next.delay;
					next.delay = 0f;
					m_Ended.Add(current);
					m_Tracks[i] = next;
				}
			}
		}

		// Raises Complete for the entries that reached their end since the last Apply (those replaced by their next
		// entry first). No pose is applied here.
		public bool Apply(Skeleton skeleton)
		{
			var completed = new List<TrackEntry>();
			bool applied = false;
			foreach (var entry in m_Ended.Concat(m_Tracks))
			{
				if (entry == null || entry.delay > 0f) continue;
				applied = true;
				float duration = entry.animation.duration;
				float animationTime = entry.AnimationTime;
				bool complete = entry.loop
					? duration == 0f || (entry.trackLast >= 0f && entry.trackLast % duration > entry.trackTime % duration)
					: animationTime >= duration && entry.animationLast < duration;
				entry.trackLast = entry.trackTime;
				entry.animationLast = animationTime;
				if (complete) completed.Add(entry);
			}
			m_Ended.Clear();
			foreach (var entry in completed)
			{
				entry.OnComplete();
				if (Complete != null) Complete(entry);
			}
			return applied;
		}
	}
}
