/*
 * An OnOffControl that also shows a tab icon. The icon starts at half alpha. Whenever the selected
 * state is set, the icon is drawn fully opaque when selected and half transparent otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TabOnOffControl: OnOffControl
	{   
		public Image mIconImage;
        public Sprite mNormalIconSprite;
        public Sprite mPressedIconSprite;
        public uint mTabIndex;

        #region Unity_Callbacks
        private void Awake()
        {
        	if (this.mIconImage != null)
        	{
    			this.mIconImage.gameObject.SetAlpha(0.5f);
    		}
        }
        #endregion

        public override void SetTabButtonSelected(bool enabled)
        {
            base.SetTabButtonSelected(enabled);

        	if (this.mIconImage != null)
        	{
        		if (enabled)
        		{
        			this.mIconImage.sprite = this.mNormalIconSprite;
                	this.mIconImage.gameObject.SetAlpha(1.0f);
        		}
        		else
        		{
                	this.mIconImage.sprite = this.mNormalIconSprite;
                	this.mIconImage.gameObject.SetAlpha(0.5f);
        		}
        	}
        }

        public override void SetState(bool inVal)
        {
            base.SetState(inVal);
            // Uses mState as the base call leaves it, so the icon follows the stored state.
            SetTabButtonSelected(this.mState);
        }
	}
}
