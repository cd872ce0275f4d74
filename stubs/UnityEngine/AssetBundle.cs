// Stand-in for the Unity engine: AssetBundle. No bundles are built here; a bundle holds what was put in it by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		// The engine's bundle format is not read here: a bundle loaded from a file is named after it and holds nothing.
		public static AssetBundle LoadFromFile(string path)
		{
			return System.IO.File.Exists(path) ? new AssetBundle { name = System.IO.Path.GetFileName(path) } : null;
		}

		public bool Contains(string name) { return m_Assets.ContainsKey(name); }

		public Object LoadAsset(string name) { return m_Assets.TryGetValue(name, out var o) ? o : null; }

		public Object LoadAsset(string name, Type type) { var o = LoadAsset(name); return o != null && type.IsInstanceOfType(o) ? o : null; }

		public Object[] LoadAssetWithSubAssets(string name, Type type) { var o = LoadAsset(name, type); return o == null ? new Object[0] : new[] { o }; }

		public void Unload(bool unloadAllLoadedObjects) { m_Assets.Clear(); }
	}
}
