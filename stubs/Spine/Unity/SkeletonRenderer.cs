// Stand-in for the Spine runtime for Unity: SkeletonRenderer, the component that holds a Skeleton made from its
// SkeletonDataAsset (on Awake, or when first asked for) and would draw it; nothing is drawn here.
using UnityEngine;

namespace Spine.Unity
{
	[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
	public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
	{
		public SkeletonDataAsset skeletonDataAsset;
		[System.NonSerialized] public Skeleton skeleton;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

		public Skeleton Skeleton
		{
			get
			{
				Initialize();
				return skeleton;
			}
		}

		public virtual void Awake() { Initialize(); }

		// Makes the skeleton from the data asset, once; with no data asset there is none.
		internal virtual void Initialize()
		{
			if (skeleton != null || skeletonDataAsset == null) return;
			skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
		}

		public virtual void LateUpdate()
		{
		}
	}
}
