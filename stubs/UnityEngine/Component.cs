// Stand-in for the Unity engine: Component, anything attached to a GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject?.transform; } }

		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }

		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			// Destroying a Transform destroys its whole GameObject in this stub, unlike Unity,
			// which refuses to destroy a Transform and logs an error.
			if (this is Transform) { m_GameObject.DestroyNow(); return; }
			if (this is Behaviour b) b.Teardown();
			m_GameObject?.m_Components.Remove(this);
			m_Destroyed = true;
		}

		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			lock (s_Types)
			{
				if (s_Types.TryGetValue(name, out var type)) return type;
				type = typeof(Component).Assembly.GetTypes().FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name));
				return s_Types[name] = type;
			}
		}
	}
}
