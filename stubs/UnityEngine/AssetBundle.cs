// Stand-in for the Unity engine: AssetBundle. The engine's bundle format is not read here: a bundle loaded from a file is
// named after it and holds nothing.
using System;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path)
		{
			return System.IO.File.Exists(path) ? new AssetBundle { name = System.IO.Path.GetFileName(path) } : null;
		}

		public bool Contains(string name) { return false; }

		public Object LoadAsset(string name) { return null; }

		public Object LoadAsset(string name, Type type) { return null; }

		public Object[] LoadAssetWithSubAssets(string name, Type type) { return new Object[0]; }

		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
