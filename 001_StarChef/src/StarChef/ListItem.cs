/*
 * Keeps an item's index in its list and reports a tap to the assigned ListItemDelegate along with
 * that index; with no delegate set, the tap is ignored.
 */
using UnityEngine;

namespace StarChef
{
	public class ListItem : MonoBehaviour
	{

		private ListItemDelegate mListItemDelegate;
		protected int mItemIndex;
	
		public ListItemDelegate ListItemDelegate
		{
			set
			{
				mListItemDelegate = value;
			}
		}

		public int ListItemIndex
		{
			get
			{
				return mItemIndex;
			}
			set
			{
				mItemIndex = value;
			}
		}

		public void OnItemTapped()
		{
			if(mListItemDelegate != null)
				mListItemDelegate.ListItemTappedAtIndex(mItemIndex);
		}


	}
}
