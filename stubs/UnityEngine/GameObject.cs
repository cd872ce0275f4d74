// Stand-in for the Unity engine: GameObject, a named node of the scene that holds components and children.
// Every GameObject here carries a RectTransform as its transform, so UI and world objects are handled alike.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal static readonly List<GameObject> s_All = new List<GameObject>();
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] RectTransform m_Transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_Name = name;
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			s_All.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var type in components) AddComponent(type);
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			ActiveChanged(wasActive);
		}

		// Wakes the hierarchy when it has become active, puts it to sleep when it has become inactive.
		internal void ActiveChanged(bool wasActive)
		{
			bool isActive = activeInHierarchy;
			if (!wasActive && isActive) WakeHierarchy();
			else if (wasActive && !isActive) SleepHierarchy();
		}

		// Awake and OnEnable for every behaviour of this object and its children that is now active.
		internal void WakeHierarchy()
		{
			if (m_Destroyed || !activeInHierarchy) return;
			foreach (var c in m_Components.ToArray())
				if (c is Behaviour b) b.Activate();
			foreach (var child in m_Transform.m_Children.ToArray())
				child.gameObject.WakeHierarchy();
		}

		internal void SleepHierarchy()
		{
			foreach (var c in m_Components.ToArray())
				if (c is Behaviour b) b.Deactivate();
			foreach (var child in m_Transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) child.gameObject.SleepHierarchy();
		}

		// ---- components ----
		internal Component AttachComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return m_Transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			foreach (var t in RequireComponent.Of(componentType))
				if (GetComponent(t) == null) AddComponent(t);
			// No check for [DisallowMultipleComponent] is made here, so a second such component is
			// added; Unity refuses it and returns null.
			var c = AttachComponent(componentType);
			if (c is Behaviour b && activeInHierarchy) b.Activate();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(Component.FindType(className)); }

		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c)); }

		public T GetComponent<T>() { return (T)(object)m_Components.FirstOrDefault(c => !c.m_Destroyed && c is T); }

		public Component GetComponent(string type) { var t = Component.FindType(type); return t == null ? null : GetComponent(t); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}

		internal Component[] GetComponents(Type type) { return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray(); }

		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (var child in m_Transform.m_Children)
				child.gameObject.Collect(type, includeInactive, found);
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.Trim('/').Split('/');
				foreach (var root in s_All.ToArray())
					if (!root.m_Destroyed && root.m_Transform.m_Parent == null && root.name == parts[0] && root.activeInHierarchy)
					{
						var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return s_All.FirstOrDefault(g => !g.m_Destroyed && g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws; no list
		/// of defined tags is kept.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return s_All.FirstOrDefault(g => !g.m_Destroyed && g.tag == tag && g.activeInHierarchy); }

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			if (activeInHierarchy) SleepHierarchy();
			foreach (var child in m_Transform.m_Children.ToArray()) child.gameObject.DestroyNow();
			// Every script gets OnDisable and OnDestroy while all the object's components are still on it, as in Unity.
			foreach (var c in m_Components.ToArray()) if (c is Behaviour b) b.Teardown();
			foreach (var c in m_Components.ToArray()) if (!(c is Transform)) c.DestroyNow();
			if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
			m_Transform.m_Destroyed = true;
			m_Destroyed = true;
			s_All.Remove(this);
		}
	}
}
