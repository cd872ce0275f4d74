/*
 * Base class for list and store items. It stores arbitrary item and info data, and when its select
 * handler fires it passes itself and the item data to the delegate set through SetDelegate. With
 * no delegate set, selection does nothing.
 */
using UnityEngine;

namespace StarChef
{
	public class SelectableView : MonoBehaviour
	{
		protected SelectableViewDelegate mDelegate;
		protected System.Object mItemData;
		/// <summary>
		/// Kept for callers to read; it is not passed to the delegate here.
		/// </summary>
		protected System.Object mInfoData;
        
        #region Delegate
        public void SetDelegate(SelectableViewDelegate inDelegate)
        {
			this.mDelegate = inDelegate;
		}
        #endregion
		
        #region Item Data
		public System.Object itemData
        {
			set
            {
				this.mItemData = value;
			}
			get
            {
				return this.mItemData;
			}
		}

		public System.Object infoData
        {
			set
            {
				this.mInfoData = value;
			}
			get
            {
				return this.mInfoData;
			}
		}
        #endregion

        #region OnClick events
        public void OnViewSelect()
        {
			if (this.mDelegate != null)
            {
				this.mDelegate.SelectedObject(this, this.mItemData);
			}
        }
        #endregion 	
	}
}
