// Stand-in for the Spine runtime for Unity: SkeletonDataAsset, the asset that loads a skeleton's SkeletonData from
// its files. GetSkeletonData hands out one SkeletonData of the asset, with the animations of its skeleton file (Spine's
// JSON export), each as long as its last key's time; no slots, skins or bones are read, as nothing is posed or drawn.
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : Object
	{
		public AtlasAsset[] atlasAssets = new AtlasAsset[0];

		public TextAsset skeletonJSON;

		[System.NonSerialized] SkeletonData m_SkeletonData;

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (m_SkeletonData == null)
			{
				m_SkeletonData = new SkeletonData();
				if (skeletonJSON != null && JsonDocument.Parse(skeletonJSON.text).RootElement.TryGetProperty("animations", out JsonElement animations))
					foreach (JsonProperty animation in animations.EnumerateObject())
						m_SkeletonData.animations.Add(new Animation(animation.Name, LastTime(animation.Value)));
			}
			return m_SkeletonData;
		}

		// The largest "time" of the keys under the element (0 with none).
		static float LastTime(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					return element.EnumerateObject().Select(p => p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastTime(p.Value)).DefaultIfEmpty(0f).Max();
				case JsonValueKind.Array:
					return element.EnumerateArray().Select(LastTime).DefaultIfEmpty(0f).Max();
				default:
					return 0f;
			}
		}
	}
}
