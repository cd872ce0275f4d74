/*
 * Resets every cell in its array to the unselected look. Each array entry must be assigned.
 */
using UnityEngine;

namespace StarChef
{
	public class ScrollViewCellHolder: MonoBehaviour
	{
        public ScrollViewCell[] mCells;

        public void UnSelectCell()
        {
            for (int i = 0; i < mCells.Length; i++)
            {
                mCells[i].UnSelectCell();
            }
        }
	}
}
