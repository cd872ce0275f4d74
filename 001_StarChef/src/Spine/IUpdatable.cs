/*
 * Contract for anything that has a parameterless Update step.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
