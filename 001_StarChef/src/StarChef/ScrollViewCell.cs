/*
 * A selectable list cell that swaps between a selected and an unselected child object, and reports
 * its own cell object to the delegate it inherits from SelectableView. It starts unselected.
 * Selecting it notifies the delegate first, then highlights the cell unless the caller asks not
 * to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class ScrollViewCell: SelectableView
	{
        public GameObject mSelectionGO;
        public GameObject mUnSelectionGO;
        public Text mNameText;
        public Image mCellImage;
        /// <summary>
        /// This payload goes to the delegate on selection. It is separate from the inherited item
        /// data, which is what OnViewSelect reports.
        /// </summary>
        protected System.Object mCellObject;

        public virtual void Start()
        {
            UnSelectCell();
        }

        public virtual void OnCellSelected(bool highLightCell = true)
        {
            if (this.mDelegate != null)
            {
                this.mDelegate.SelectedObject(this, this.mCellObject);
            }

            if(highLightCell)
            {
                HighlightCell();
            }
        }

        public virtual void UnSelectCell()
        {
            if (this.mSelectionGO.activeSelf)
            {
                this.mSelectionGO.SetActive(false);
            }
            if (!this.mUnSelectionGO.activeSelf)
            {
                this.mUnSelectionGO.SetActive(true);
            }
        }

        public virtual void HighlightCell()
        {
            if (!this.mSelectionGO.activeSelf)
            {
                this.mSelectionGO.SetActive(true);
            }
            if (this.mUnSelectionGO.activeSelf)
            {
                this.mUnSelectionGO.SetActive(false);
            }
        }
	}
}
