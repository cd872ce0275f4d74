// Stand-in for the Unity engine: UnityEventBase, the listeners that an event calls in order: first those set in the
// editor (m_PersistentCalls, kept by Instantiate), then those added in code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();

		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void RemoveAllListeners() { m_Listeners.Clear(); }

		internal void Add(Delegate d) { if (d != null) m_Listeners.Add(d); }

		internal void Remove(Delegate d) { int i = m_Listeners.LastIndexOf(d); if (i >= 0) m_Listeners.RemoveAt(i); }

		// Each listener runs; one that throws is logged and the rest still run, as in Unity.
		internal void InvokeAll(object[] args, Action<Delegate> call)
		{
			foreach (var persistent in m_PersistentCalls.ToArray())
			{
				try { persistent.Invoke(args); }
				catch (Exception e) { Debug.LogException(e); }
			}
			foreach (var d in m_Listeners.ToArray())
			{
				try { call(d); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
