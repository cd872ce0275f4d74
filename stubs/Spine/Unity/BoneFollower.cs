// Stand-in for the Spine runtime for Unity: BoneFollower, a component that keeps its object on a bone of a skeleton.
// Bones are not posed here, so the object stays where it is put; the settings are kept.
using UnityEngine;

namespace Spine.Unity
{
	public class BoneFollower : MonoBehaviour
	{
		public SkeletonRenderer skeletonRenderer;
		public bool followLocalScale;
		public bool followSkeletonFlip = true;
		[System.NonSerialized] public Bone bone;

		public SkeletonRenderer SkeletonRenderer { get { return skeletonRenderer; } set { skeletonRenderer = value; } }
	}
}
