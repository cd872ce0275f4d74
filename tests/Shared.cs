using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using Neuron;
using StarChef;
using UnityEngine;

namespace Tests
{
	// What the test classes share: config and replies in the JSON shape SCGameConfigManager and the network hand the
	// managers, the game's clock, and singletons started afresh.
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

		public static CRenderElement Element()
		{
			return new GameObject().AddComponent<CRenderElement>();
		}
	}
}
