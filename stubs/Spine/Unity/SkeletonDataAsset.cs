// Stand-in for the Spine runtime for Unity: SkeletonDataAsset, the asset that loads a skeleton's SkeletonData from
// its files. No skeleton files are read here: GetSkeletonData hands out one SkeletonData of the asset, empty
// unless filled.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : Object
	{
		public AtlasAsset[] atlasAssets = new AtlasAsset[0];

		[System.NonSerialized] SkeletonData m_SkeletonData;

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (m_SkeletonData == null) m_SkeletonData = new SkeletonData();
			return m_SkeletonData;
		}
	}
}
