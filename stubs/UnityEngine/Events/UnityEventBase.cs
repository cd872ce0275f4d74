// Stand-in for the Unity engine: UnityEventBase, the list of listeners that an event calls in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();

		public void RemoveAllListeners() { m_Listeners.Clear(); }

		internal void Add(Delegate d) { if (d != null) m_Listeners.Add(d); }

		internal void Remove(Delegate d) { int i = m_Listeners.LastIndexOf(d); if (i >= 0) m_Listeners.RemoveAt(i); }

		// Each listener runs; one that throws is logged and the rest still run, as in Unity.
		internal void InvokeAll(Action<Delegate> call)
		{
			foreach (var d in m_Listeners.ToArray())
			{
				try { call(d); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
