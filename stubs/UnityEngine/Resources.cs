// Stand-in for the Unity engine: Resources, which loads from a Resources folder on disk (Application.resourcesPath):
// a TextAsset from any file, a Texture2D or Sprite from an image file, an AudioClip from a sound file, a GameObject from
// a prefab file. What has no file there is null.
// A prefab is a ".prefab" file holding a JSON object for a GameObject: "name", "active" (default true), "tag", "layer",
// "components" (each {"type": "TypeName", "field or property": value, ...}) and "children" (objects of the same form).
// A value is a JSON number, string (also an enum's name), bool, array (for a list or array) or object (for a struct or
// class, by field names); {"ref": "Child/Path"} names an object of the same prefab, from the object that holds the
// component ("" is that object, a leading "/" starts from the prefab's root) or, for a component field, the component of
// that type on it; {"asset": "Resources/path"} is loaded with Resources.Load. An event's listeners set in the editor
// (a Button's "m_OnClick", a Toggle's "onValueChanged", ...) are {"m_PersistentCalls": [{"m_Target": {"ref": ...},
// "m_MethodName": ..., "m_Mode": "Object", "m_Arguments": {"m_ObjectArgument": {"ref": ...}}}]} (see PersistentCall).
// The prefab is built once into an inactive template, outside the scene, that Instantiate copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

		static bool IsPrefab(string file) { return Path.GetExtension(file).ToLowerInvariant() == ".prefab"; }

		static bool IsImage(string file) { var ext = Path.GetExtension(file).ToLowerInvariant(); return ext == ".png" || ext == ".jpg" || ext == ".jpeg"; }

		static bool IsSound(string file) { var ext = Path.GetExtension(file).ToLowerInvariant(); return ext == ".wav" || ext == ".mp3" || ext == ".ogg"; }

		static bool IsObjectType(Type type) { return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type); }

		static bool Fits(string file, Type type)
		{
			if (IsObjectType(type)) return IsPrefab(file);
			if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite)) return IsImage(file);
			if (type == typeof(AudioClip)) return IsSound(file);
			if (type == typeof(TextAsset)) return !IsPrefab(file);
			return type == typeof(Object);
		}

		static string FindFile(string path, Type type)
		{
			var full = Path.Combine(Application.resourcesPath, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var name = Path.GetFileName(full);
			return Directory.GetFiles(dir).Where(f => (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name) && Fits(f, type)).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
		}

		// The object of the type from a file that Fits it.
		static Object FromFile(string file, Type type)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			if (IsPrefab(file))
			{
				var prefab = LoadPrefab(file);
				return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
			}
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type != typeof(TextAsset) && IsImage(file))
			{
				var tex = new Texture2D(2, 2) { name = name };
				tex.LoadImage(File.ReadAllBytes(file));
				if (type != typeof(Sprite)) return tex;
				return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			return new TextAsset(File.ReadAllBytes(file)) { name = name };
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = FindFile(path, systemTypeInstance);
			return file == null ? null : FromFile(file, systemTypeInstance);
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var dir = Path.Combine(Application.resourcesPath, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).Where(f => Fits(f, typeof(T))).OrderBy(f => f, StringComparer.Ordinal).Select(f => FromFile(f, typeof(T)) as T).Where(o => o != null).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		public static void UnloadAsset(Object assetToUnload) { }

		// ---- prefabs ----
		static GameObject LoadPrefab(string file)
		{
			lock (s_Prefabs)
			{
				if (s_Prefabs.TryGetValue(file, out var cached)) return cached;
				using (var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				{
					var pending = new List<(object target, JsonElement json)>();
					var root = BuildObject(doc.RootElement, null, pending);
					s_Prefabs[file] = root;
					foreach (var (target, json) in pending) SetMembers(target, json, root, ((Component)target).gameObject);
					return root;
				}
			}
		}

		static GameObject BuildObject(JsonElement json, Transform parent, List<(object, JsonElement)> pending)
		{
			var go = new GameObject(json.TryGetProperty("name", out var n) ? n.GetString() : "GameObject");
			GameObject.s_All.Remove(go);
			if (json.TryGetProperty("active", out var a)) go.m_ActiveSelf = a.GetBoolean();
			if (json.TryGetProperty("tag", out var t)) go.tag = t.GetString();
			if (json.TryGetProperty("layer", out var l)) go.layer = l.GetInt32();
			if (parent != null) go.transform.SetParentInternal(parent);
			if (json.TryGetProperty("components", out var comps))
				foreach (var c in comps.EnumerateArray())
				{
					var typeName = c.GetProperty("type").GetString();
					var type = Component.FindType(typeName) ?? throw new UnityException("Prefab component type not found: " + typeName);
					AttachRequired(go, type);
					pending.Add((go.AttachComponent(type), c));
				}
			if (json.TryGetProperty("children", out var children))
				foreach (var child in children.EnumerateArray()) BuildObject(child, go.transform, pending);
			return go;
		}

		// The components that a component requires are on the prefab before it, as the editor adds them.
		static void AttachRequired(GameObject go, Type type)
		{
			foreach (var t in RequireComponent.Of(type))
				if (go.GetComponent(t) == null)
				{
					AttachRequired(go, t);
					go.AttachComponent(t);
				}
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static void SetMembers(object target, JsonElement json, GameObject root, GameObject holder)
		{
			foreach (var p in json.EnumerateObject())
			{
				if (p.Name == "type") continue;
				FieldInfo field = null;
				PropertyInfo prop = null;
				for (var t = target.GetType(); t != null && field == null && prop == null; t = t.BaseType)
				{
					field = t.GetField(p.Name, Members | BindingFlags.DeclaredOnly);
					if (field == null) prop = t.GetProperty(p.Name, Members | BindingFlags.DeclaredOnly);
				}
				if (field != null) field.SetValue(target, ToValue(p.Value, field.FieldType, root, holder));
				else if (prop != null && prop.CanWrite) prop.SetValue(target, ToValue(p.Value, prop.PropertyType, root, holder));
				else throw new UnityException("Prefab member not found: " + target.GetType().Name + "." + p.Name);
			}
		}

		static object ToValue(JsonElement v, Type type, GameObject root, GameObject holder)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("ref", out var path))
			{
				var name = path.GetString();
				var from = name.StartsWith("/") ? root.transform : holder.transform;
				name = name.TrimStart('/');
				var target = name.Length == 0 ? from : from.Find(name);
				if (target == null) throw new UnityException("Prefab reference not found: " + path.GetString() + " from " + holder.name);
				return typeof(Component).IsAssignableFrom(type) ? target.gameObject.GetComponent(type) : target.gameObject;
			}
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("asset", out var asset))
			{
				var loaded = Load(asset.GetString(), typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
				return loaded is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : loaded;
			}
			if (type == typeof(string)) return v.GetString();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
			if (v.ValueKind == JsonValueKind.Array)
			{
				var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = v.EnumerateArray().Select(e => ToValue(e, itemType, root, holder)).ToList();
				if (type.IsArray)
				{
					var array = Array.CreateInstance(itemType, items.Count);
					for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
					return array;
				}
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in items) list.Add(item);
				return list;
			}
			var value = Activator.CreateInstance(type, true);
			SetMembers(value, v, root, holder);
			return value;
		}
	}
}
