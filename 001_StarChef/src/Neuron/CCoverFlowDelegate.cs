/*
 * Callback contract through which a cover flow reports selection, touch movement and index
 * transitions to its owner.
 */
namespace Neuron
{
	public interface CCoverFlowDelegate
	{
		void SelectedCoverFlowElementIndex(int inIndex);
		void CoverFlowTouchesMoved();
		void CoverFlowTouchesEnded();
		void WillStartToMoveToIndex(int inIndex);
		void ReachedToIndex(int inIndex);
	}
}
