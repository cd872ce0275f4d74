/*
 * Enumerates the two paper sides: left as 0 and right as 1.
 */
namespace Neuron
{
	public enum EPaperSides
	{
		ePaperSideLeft = 0,
		ePaperSideRight = 1
	}
}
