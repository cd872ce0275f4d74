// Stand-in for the Unity engine: UnityEvent<T0>, an event with one argument (Toggle.onValueChanged, ...).
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }

		public void RemoveListener(UnityAction<T0> call) { Remove(call); }

		public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
	}
}
