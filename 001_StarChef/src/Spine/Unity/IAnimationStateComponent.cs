namespace Spine.Unity {
	/// <summary>This interface allows queries by generic skeleton components for an AnimationState.</summary>
	public interface IAnimationStateComponent {

		/// <summary>Returns the AnimationState object.</summary>
		AnimationState AnimationState { get; }
	}
}
