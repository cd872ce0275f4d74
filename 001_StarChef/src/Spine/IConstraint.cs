/*
 * Contract for updatable constraints that also expose an integer Order.
 */
namespace Spine {
	public interface IConstraint : IUpdatable {
		int Order { get; }
	}
}
