/*
 * Enumerates the phases a single touch passes through, from began to ended or cancelled.
 */
namespace Neuron
{
	public enum CTouchPhase
	{
		CTouchPhaseBegan = 0,
		CTouchPhaseMoved = 1,
		CTouchPhaseStationary = 2,
		CTouchPhaseEnded = 3,
		CTouchPhaseCancelled = 4
	}
}
