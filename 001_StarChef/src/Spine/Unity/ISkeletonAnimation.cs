namespace Spine.Unity {

	/// <summary>Generic base interface for <c>SkeletonAnimation</c> or <c>SkeletonAnimator</c>.</summary>
	public interface ISkeletonAnimation {

		/// <summary>Occurs after the Skeleton's animation has been applied, but before world space values are solved and applied to the skeleton's <c>UpdateLocal</c>.</summary>
		event UpdateBonesDelegate UpdateLocal;
		/// <summary>Occurs after the Skeleton's animation has been applied, but before world space values are solved and applied to the skeleton's <c>UpdateWorld</c>.</summary>
		event UpdateBonesDelegate UpdateWorld;
		/// <summary>Occurs after the Skeleton's animation has been applied and world space values are resolved and applied to the skeleton's <c>UpdateComplete</c>.</summary>
		event UpdateBonesDelegate UpdateComplete;

		void LateUpdate ();

		/// <summary>The underlying Skeleton object that this ISkeletonAnimation is controlling.</summary>
		Skeleton Skeleton { get; }
	}

	/// <summary>
	/// Receives the ISkeletonAnimation that raised the event, so one handler can serve several
	/// skeletons at once.
	/// </summary>
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
