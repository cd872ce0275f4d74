// Stand-in for the Spine runtime for Unity: AtlasAsset, a texture atlas and the materials of its pages.
using UnityEngine;

namespace Spine.Unity
{
	public class AtlasAsset : Object
	{
		public Material[] materials = new Material[0];
	}
}
