// Stand-in for the Unity engine (no Unity on this machine): UnityEngine.Object, the base of every engine object.
// A destroyed object compares equal to null and tests false, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Null tests, destruction, finding and cloning are done in managed code here. Destroy queues
	/// the object for the destroy step at the end of PlayerLoop's frame. Instantiate rebuilds the
	/// GameObject tree, then copies the components' serialized fields, pointing references inside
	/// the tree at their copies.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] internal bool m_DestroyPending;
		[NonSerialized] internal string m_Name = "";

		public string name
		{
			get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
		}

		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// A runtime hash code, which two live objects can share, unlike Unity's instance IDs,
		/// which are unique per object.
		/// </summary>
		internal int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }

		public override int GetHashCode() { return GetInstanceID(); }

		// ---- destruction ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj) || obj.m_DestroyPending) return;
			if (t > 0f) { PlayerLoop.Schedule(Time.time + t, () => Destroy(obj)); return; }
			obj.m_DestroyPending = true;
			PlayerLoop.s_PendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }

		/// <summary>
		/// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset unless
		/// it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		internal virtual void DestroyNow() { m_Destroyed = true; }

		/// <summary>
		/// Does nothing in this stub.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		// ---- finding ----
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			if (type == typeof(Font)) found.Add(Font.s_BuiltinArial);
			foreach (var go in GameObject.s_All.ToArray())
			{
				if (IsNull(go) || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.m_Components)
					if (type.IsInstanceOfType(c) && !IsNull(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}

		// ---- instantiation: a deep copy of the object, its components' serialized fields and its children ----
		public static Object Instantiate(Object original) { return Clone(original, null, false); }

		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false); }

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clone = Clone(original, null, false);
			Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceGo == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var cloneGo = CloneHierarchy(sourceGo, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			cloneGo.name = sourceGo.name + "(Clone)";
			if (parent != null) cloneGo.transform.SetParent(parent, worldStays);
			cloneGo.WakeHierarchy();
			return original is GameObject ? cloneGo : (Object)map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			foreach (var c in source.m_Components)
			{
				if (IsNull(c)) continue;
				Component copy = c is Transform ? go.transform : go.AttachComponent(c.GetType());
				map[c] = copy;
			}
			foreach (Transform child in source.transform.m_Children.ToArray())
			{
				var childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.SetParentInternal(go.transform);
			}
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out var fields)) return fields;
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					bool engine = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("Spine"));
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
					}
				}
				return s_Fields[type] = list.ToArray();
			}
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (var f in SerializedFields(source.GetType()))
				f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (depth > 10) return null;
			var type = value.GetType();
			if (value is Events.UnityEventBase e)
			{
				var events = (Events.UnityEventBase)Activator.CreateInstance(type, true);
				events.m_PersistentCalls = (List<Events.PersistentCall>)CopyValue(e.m_PersistentCalls, map, depth + 1);
				return events;
			}
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (type.IsValueType)
			{
				object boxed = value;
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(boxed, CopyValue(f.GetValue(value), map, depth + 1));
				return boxed;
			}
			if (!type.IsSerializable || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return value;
			var clone = Activator.CreateInstance(type, true);
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
			return clone;
		}
	}
}
