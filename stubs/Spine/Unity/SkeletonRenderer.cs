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
		[System.NonSerialized] internal bool valid;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

		public Skeleton Skeleton
		{
			get
			{
				Initialize(false);
				return skeleton;
			}
		}

		public virtual void Awake() { Initialize(false); }

		// Makes the skeleton from the data asset (again, with overwrite); with no data asset there is none.
		internal virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			valid = false;
			skeleton = null;
			if (skeletonDataAsset == null) return;
			var data = skeletonDataAsset.GetSkeletonData(false);
			if (data == null) return;
			valid = true;
			skeleton = new Skeleton(data);
		}

		public virtual void LateUpdate()
		{
		}
	}
}
