/*
 * Enumerates a paper's two states: rested (0) or sliding (1).
 */
namespace Neuron
{
	public enum EPaperStates
	{
		ePaperStateRested = 0,
		ePaperStateSliding = 1
	}
}
