// Stand-in for the Unity engine: AnimationClip with its events.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; }

		public WrapMode wrapMode { get; set; }

		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); m_Events.AddRange(value); } }

		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }

		// Nothing is animated here: sampling leaves the object as it is.
		public void SampleAnimation(GameObject go, float time) { }
	}
}
