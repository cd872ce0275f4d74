// Stand-in for the Unity engine: UnityEvent, an event without arguments (Button.onClick).
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }

		public void RemoveListener(UnityAction call) { Remove(call); }

		public void Invoke() { InvokeAll(new object[0], d => ((UnityAction)d)()); }
	}
}
