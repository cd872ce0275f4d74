// Stand-in for the Unity engine: Resources, which loads from a Resources folder on disk (Application.resourcesPath):
// a TextAsset from any file, a Texture2D or Sprite from an image file. What has no file there is null.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static string FindFile(string path)
		{
			var full = Path.Combine(Application.resourcesPath, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var name = Path.GetFileName(full);
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
		}

		static bool IsImage(string file) { var ext = Path.GetExtension(file).ToLowerInvariant(); return ext == ".png" || ext == ".jpg" || ext == ".jpeg"; }

		static Object FromFile(string file, Type type)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			if ((type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite) || (type == typeof(Object) && IsImage(file))) && IsImage(file))
			{
				var tex = new Texture2D(2, 2) { name = name };
				tex.LoadImage(File.ReadAllBytes(file));
				if (type != typeof(Sprite)) return tex;
				return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			if (type == typeof(TextAsset) || type == typeof(Object)) return new TextAsset(File.ReadAllBytes(file)) { name = name };
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = FindFile(path);
			return file == null ? null : FromFile(file, systemTypeInstance);
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var dir = Path.Combine(Application.resourcesPath, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => FromFile(f, typeof(T)) as T).Where(o => o != null).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		public static void UnloadAsset(Object assetToUnload) { }
	}
}
