/*
 * A two-state control that shows mPressedSprite while its state is true and mNormalSprite while it
 * is false; a click only reports the control through OnTabBtnClicked and leaves any state change
 * to the listener.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

namespace StarChef
{
	public class OnOffControl : MonoBehaviour
	{
		public Image mControlImage;
		public Sprite mNormalSprite;
		public Sprite mPressedSprite;

		/// <summary>
		/// Starts true, but the sprite follows it only after SetState or ToogleState is called.
		/// </summary>
		protected bool mState = true;
		public Action<OnOffControl> OnTabBtnClicked;

		public virtual void OnClicked()
		{
			if (OnTabBtnClicked != null) {
				OnTabBtnClicked (this);
			}
		}

		public virtual void SetTabButtonSelected(bool enabled)
		{
			if(enabled)
			{
				if(mPressedSprite!= null && mControlImage != null)
				{
					mControlImage.sprite = mPressedSprite;
				}
			}
			else
			{
				if(mNormalSprite!= null && mControlImage != null)
				{
					mControlImage.sprite = mNormalSprite;
				}
			}
		}

		public virtual void SetState(bool inVal)
		{
			mState = inVal;
			SetTabButtonSelected(mState);
		}
		public bool GetState()
		{
			return mState;
		}

		public void ToogleState()
		{
			mState = !mState;
			SetTabButtonSelected(mState);
		}
	}
}
