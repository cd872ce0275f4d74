/*
 * Displays one order ticket on the order wheel and reports taps on it. The ticket shows XP, coins,
 * a new badge and booster animations. OnClick passes the ticket's index to the inherited
 * mDelegate. SetAlpha fades the ticket's images and texts together with one alpha value, so the
 * ticket dims or reappears as one unit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class OrderWheelPaper : SelectableView
	{
		public  GameObject mCheckImageTag;
		public Text mOrderXP;
		public GameObject mOrderCoinsImg;
		public Text mOrderCoins;
		public GameObject mOrderNewIconTag;
		public Text mNewText;
		public GameObject mOrderCoinsBoosterAnim;
		public GameObject mOrderXPBoosterAnim;	
		public GameObject mTicketGlowEleTag;	
		public AnimationElement mCoinsBoosterAnimElem;
		public AnimationElement mXPBoosterAnimElem;
		public Image mPaperImage;
		public Image mXPImage;
		
		Button mViewButton;
		int mPaperIndex;
		public int paperIndex
		{
			set{mPaperIndex = value;}
		}
		
		/// <summary>
		/// Passes the index set through paperIndex. The delegate sees 0 unless that index was
		/// assigned first.
		/// </summary>
		public void OnClick()
		{
			if(mDelegate != null)
			{
				mDelegate.SelectedObject(this, mPaperIndex);
			}
		}

		/// <summary>
		/// Applies one alpha to the ticket's images and texts. Four of these are GameObjects, so
		/// their Image component is looked up on each call.
		/// </summary>
		public void SetAlpha(float inAlpha)
		{
			UIUtilities.SetAlpha(mCheckImageTag.GetComponent<Image>(), inAlpha);
			UIUtilities.SetAlpha(mPaperImage, inAlpha);
			UIUtilities.SetAlpha(mOrderCoinsImg.GetComponent<Image>(), inAlpha);
			UIUtilities.SetAlpha(mTicketGlowEleTag.GetComponent<Image>(), inAlpha);
			
			UIUtilities.SetAlpha(mNewText, inAlpha);
			UIUtilities.SetAlpha(mXPImage, inAlpha);
			UIUtilities.SetAlpha(mOrderXP, inAlpha);
			UIUtilities.SetAlpha(mOrderNewIconTag.GetComponent<Image>(), inAlpha);
			UIUtilities.SetAlpha(mOrderCoins, inAlpha);
		}
	}
}
