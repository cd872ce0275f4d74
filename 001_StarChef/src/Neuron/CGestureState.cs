/*
 * Enumerates gesture lifecycle states, from none through began and changed to ended or cancelled.
 */
namespace Neuron
{
	public enum CGestureState
	{
		CGestureStateNone = 0,
		CGestureStateBegan = 1,
		CGestureStateChanged = 2,
		CGestureStateEnded = 3,
		CGestureStateCancelled = 4
	}
}
