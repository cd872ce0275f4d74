/*
 * One tab button. A click is forwarded to whoever subscribed to OnTabBtnClicked.
 * SetTabButtonSelected then swaps the background and icon between their normal and pressed sprites
 * and fades the icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TabButton: MonoBehaviour
	{
        public Image mTabBGImage;
        public Sprite mNormalBGSprite;
        public Sprite mPressedBGSprite;
        public Image mTabIconImage;
        public Sprite mNormalIconSprite;
        public Sprite mPressedIconSprite;
        /// <summary>
        /// This value is reported to the tab-selected callback. It need not match the button's
        /// position in the control's list.
        /// </summary>
        public uint mTabIndex;
        /// <summary>
        /// Holds zero or more subscribers. With none, a click does nothing.
        /// </summary>
        public System.Action<TabButton> OnTabBtnClicked;
        
        public void OnClicked()
        {
            if (OnTabBtnClicked != null)
            {
                OnTabBtnClicked(this);
            }
        }

        public void SetTabButtonSelected(bool enabled)
        {
            if (enabled)
            {
                if (this.mNormalBGSprite != null && this.mTabBGImage != null)
                {
                   this.mTabBGImage.sprite = this.mPressedBGSprite;
                }

                if (this.mNormalBGSprite != null && this.mTabIconImage != null)
                {
                	this.mTabIconImage.sprite = this.mPressedIconSprite;
                }
                 
                // This runs outside the null checks, so mTabIconImage must be assigned. The icon
                // is fully opaque when selected and half transparent otherwise.
                this.mTabIconImage.gameObject.SetAlpha(1.0f);
            }
            else
            {
                if (this.mNormalBGSprite != null && this.mTabBGImage != null)
                {
                   this.mTabBGImage.sprite = this.mNormalBGSprite;
                }

                if (this.mNormalBGSprite != null && this.mTabIconImage != null)
                {
                	this.mTabIconImage.sprite = this.mNormalIconSprite;
                }

                this.mTabIconImage.gameObject.SetAlpha(0.5f);
            }
        }
	}
}
