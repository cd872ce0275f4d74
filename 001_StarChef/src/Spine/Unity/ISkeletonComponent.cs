namespace Spine.Unity {

	/// <summary>This interface allows queries by generic skeleton components.</summary>
	public interface ISkeletonComponent {

		/// <summary>Returns the SkeletonDataAsset for this Skeleton Component.</summary>
		SkeletonDataAsset SkeletonDataAsset { get; }

		/// <summary>Returns the wrapped Skeleton object.</summary>
		Skeleton Skeleton { get; }
	}
}
