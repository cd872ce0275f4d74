/*
 * Layout settings for a cover flow: element count, gap, visible count per end, element size, and
 * the element scale and vertical displacement values.
 */
namespace Neuron
{
	public struct CoverFlowInfo
	{
		public int numberOfElements;
		public int gapBetweenElement;
		public int visibleCountOfElementInOneEnd;
		public CSize elementSize;
		public float elementScaleValue;
		public float elementYDisplacementValue;
	}
}
