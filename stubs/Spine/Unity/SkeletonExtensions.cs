// Stand-in for the Spine runtime for Unity: SkeletonExtensions, helpers between Spine types and Unity's.
using UnityEngine;

namespace Spine.Unity
{
	public static class SkeletonExtensions
	{
		public static void SetColor(this Skeleton skeleton, Color color)
		{
			skeleton.A = color.a;
			skeleton.R = color.r;
			skeleton.G = color.g;
			skeleton.B = color.b;
		}
	}
}
