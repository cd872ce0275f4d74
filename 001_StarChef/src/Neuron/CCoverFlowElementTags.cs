/*
 * Enumerates tag values for cover-flow elements and holds only the first element's ID.
 */
namespace Neuron
{
	public enum CCoverFlowElementTags
	{
		eFirstElementID = 401
	}
}
