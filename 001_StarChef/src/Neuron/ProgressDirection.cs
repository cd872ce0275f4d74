/*
 * Enumerates the four directions in which a progress element can fill.
 */
namespace Neuron
{
	public enum ProgressDirection
	{
		LeftToRight = 0,
		RightToLeft = 1,
		TopToBottom = 2,
		BottomToTop = 3
	}
}
