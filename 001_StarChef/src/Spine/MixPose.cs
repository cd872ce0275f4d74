/*
 * Enumerates the pose that mixing starts from: setup, current, or current layered.
 */
namespace Spine {
	public enum MixPose { Setup, Current, CurrentLayered };
}
