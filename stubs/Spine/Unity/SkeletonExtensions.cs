// Stand-in for the Spine runtime for Unity: SkeletonExtensions, helpers between Spine types and Unity's.
using UnityEngine;

namespace Spine.Unity
{
	public static class SkeletonExtensions
	{
		// Nothing is drawn here, so the colour is not kept.
		public static void SetColor(this Skeleton skeleton, Color color)
		{
		}
	}
}
