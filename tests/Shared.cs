using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
	// What the test classes share: config and replies in the JSON shape SCGameConfigManager and the network hand the
	// managers, the game's clock, singletons started afresh, the game's one scene, map files and prefab-wired controls.
	static class Shared
	{
		public static Dictionary<string, object> D(params object[] inPairs)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			for (int i = 0; i < inPairs.Length; i += 2)
				dict[(string)inPairs[i]] = inPairs[i + 1];
			return dict;
		}

		public static List<object> L(params object[] inItems)
		{
			return new List<object>(inItems);
		}

		// JSON text written with ' for ", read as the game reads it.
		public static T Json<T>(string inText)
		{
			return (T)SCUtilities.Deserialize(inText.Replace('\'', '"'));
		}

		public static byte[] Gzip(string text)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					zip.Write(bytes, 0, bytes.Length);
				}
				return output.ToArray();
			}
		}

		public static double Now()
		{
			return SCGameTimeManager.Instance().GetCurrentTime();
		}

		// The singleton held in the static field is made afresh by its next Instance().
		public static void Fresh(Type inType, string inField)
		{
			inType.GetField(inField, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		// The game's one scene as SCMainScene.BuildUIFromSchema joins it, under the name the game finds it by: the tile-map
		// scene, then the UI scene (its BuildUIFromSchema left to the caller). With inLoadMap the tile-map scene builds
		// itself, its map read from the resources, and comes on screen.
		public static SCMainScene MainScene(bool inLoadMap)
		{
			SCMainScene main = new GameObject().AddComponent<SCMainScene>();
			main.name = "SCMainScene";
			SCTileMapScene tileMapScene = new GameObject().AddComponent<SCTileMapScene>();
			if (inLoadMap) tileMapScene.BuildUIFromSchema(string.Empty);
			List<CRenderElement> scenes = (List<CRenderElement>)typeof(CRenderMultipleScene).GetField("mRenderSceneList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.GetComponent<CRenderMultipleScene>());
			scenes.Add(tileMapScene.GetComponent<CRenderElement>());
			scenes.Add(new GameObject().AddComponent<SCUserInterfaceScene>().GetComponent<CRenderElement>());
			CSceneManager.Instance().AddSceneToSceneChain(main.GetComponent<CRenderScene>());
			if (inLoadMap) tileMapScene.ScreenForwardTransitionDidEnd();
			return main;
		}

		// Each layer of the scene's map gets its element in the scene, as the state loader gives them.
		public static void LayerElements(SCTileMapScene inScene)
		{
			CTileMap map = inScene.GetTileMapInfo();
			foreach (string layer in map.GetLayerNames())
			{
				CRenderElement element = new GameObject(layer).AddComponent<CRenderElement>();
				inScene.GetComponent<CRenderElement>().AddChild(element, true);
				map.MapRenderElementForLayer(map.GetMapLayerByName(layer), element);
			}
		}

		// A layer of an inSize x inSize map in the game's binary tile-map form, each tile's gid from its column and row.
		public static void Layer(BinaryWriter w, int inSize, string inName, string inType, Func<int, int, uint> inGid)
		{
			w.Write(inName); w.Write(inType); w.Write(inSize); w.Write(inSize); w.Write(0); w.Write(0); w.Write(1.0); w.Write(true);
			w.Write(inSize * inSize);
			for (int i = 0; i < inSize * inSize; i++) { w.Write(i); w.Write(inGid(i % inSize, i / inSize)); }
		}

		// A tile set of 64 x 32 tiles from its first gid; tile i holds terrain group inGroups[i].
		public static void TileSet(BinaryWriter w, int inFirstGid, string inName, string[] inGroups)
		{
			w.Write(inFirstGid); w.Write("maps/" + inName + ".png"); w.Write(128); w.Write(32); w.Write(0); w.Write(inName);
			w.Write(0); w.Write(64); w.Write(32); w.Write(0);
			w.Write(inGroups == null ? 0 : inGroups.Length);
			for (int i = 0; inGroups != null && i < inGroups.Length; i++) { w.Write(i.ToString()); w.Write(1); w.Write("terrainGroupID"); w.Write(inGroups[i]); }
		}

		// A scene object of the given type whose public controls (texts, buttons, toggles, plain objects, arrays of three
		// objects, the tag structs and panels that hold them; a notification icon with its count label) are children made in
		// code, as a prefab would give them.
		public static Component Wired(Type inType, Transform inParent)
		{
			GameObject go = new GameObject(inType.Name);
			go.transform.SetParent(inParent);
			Component component = go.AddComponent(inType);
			Fill(component, go.transform, 2);
			return component;
		}

		static void Fill(object inTarget, Transform inParent, int inDepth)
		{
			foreach (FieldInfo field in inTarget.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (field.GetValue(inTarget) != null && !type.IsValueType) continue;
				if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
				{
					GameObject child = new GameObject(field.Name);
					child.transform.SetParent(inParent);
					if (!typeof(Graphic).IsAssignableFrom(type)) child.AddComponent<Image>();
					Component control = child.AddComponent(type == typeof(GameObject) ? typeof(Button) : type);
					if (type == typeof(Toggle)) child.AddComponent<Button>();
					if (field.Name.EndsWith("NIcon")) new GameObject("Count").AddComponent<Text>().transform.SetParent(child.transform);
					if (inDepth > 1 && type.Namespace == "StarChef") Fill(control, child.transform, inDepth - 1);
					field.SetValue(inTarget, type == typeof(GameObject) ? (object)child : control);
				}
				else if (type == typeof(GameObject[]))
				{
					GameObject[] items = new GameObject[3];
					for (int i = 0; i < items.Length; i++) (items[i] = new GameObject(field.Name + i)).transform.SetParent(inParent);
					field.SetValue(inTarget, items);
				}
				else if (type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace == "StarChef")
				{
					object tags = field.GetValue(inTarget);
					Fill(tags, inParent, inDepth);
					field.SetValue(inTarget, tags);
				}
			}
		}

		// The singleton of a class internal to the game's assembly, and a call of one of its members by name.
		public static object Internal(string inClass)
		{
			return typeof(SCFriendInfoManager).Assembly.GetType("StarChef." + inClass).GetProperty("Instance").GetValue(null);
		}

		public static object Call(object inTarget, string inMethod, params object[] inArgs)
		{
			return inTarget.GetType().GetMethod(inMethod).Invoke(inTarget, inArgs);
		}

		// An element under the pivot object that it makes for itself, as the element prefabs hold it.
		public static GameObject Template<T>() where T : Component
		{
			return new GameObject(typeof(T).Name).AddComponent<T>().transform.parent.gameObject;
		}

		public static CRenderElement Element()
		{
			return new GameObject().AddComponent<CRenderElement>();
		}
	}
}
