/*
 * Callback contract a list element queries for item ordering, for the item at an (x, y) position,
 * and for item size.
 */
namespace Neuron
{
	public interface CListElementDelegate
	{
		CPoint ListElementItemOrder(CListElement inListElement);
		CRenderElement ListElementItemAtIndex(CListElement inListElement, int inX, int inY);
		CSize ListElementItemSize(CListElement inListElement);
	}
}
