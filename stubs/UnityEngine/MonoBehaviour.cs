// Stand-in for the Unity engine: MonoBehaviour, the base of every script. Its messages (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy, ...) are found by name and called by PlayerLoop; coroutines and Invoke run on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// FindMessage searches the type and its base classes below MonoBehaviour, caches one method
	/// per type and name, and prefers a method with no parameters over one with a single parameter.
	/// CallMessage logs an exception from a message and returns null.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMessage(Type type, string name)
		{
			lock (s_Messages)
			{
				if (s_Messages.TryGetValue((type, name), out var method)) return method;
				for (var t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				{
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { method = m; if (m.GetParameters().Length == 0) break; }
				}
				return s_Messages[(type, name)] = method;
			}
		}

		internal override object CallMessage(string name, object argument = null)
		{
			var method = FindMessage(GetType(), name);
			if (method == null) return null;
			try
			{
				var result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
				if (result is IEnumerator routine && (name == "Start" || name == "Awake")) StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			var co = new Coroutine(this, routine);
			PlayerLoop.StartRoutine(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }

		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopRoutines(this, routine); }

		public void StopAllCoroutines() { PlayerLoop.StopRoutines(this, null); }

		// ---- invoke by name ----
		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }

		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }

		public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
	}
}
