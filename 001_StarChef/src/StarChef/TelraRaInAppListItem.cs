/*
 * Holds the UI references for one TelraRa purchase row, plus an index that can be read and written
 * and identifies the row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TelraRaInAppListItem : MonoBehaviour
	{
		public Text mBenefitDurationText;
		public Text mPackCost;
		public GameObject mDiscountBadge;
		public Text mDiscountPercentText;
		public Text mOffText;
		public Text mFreeTrialDesc;
		public Text mVipPoints;
		public Text mVipDuartion;
		public Button mPurchaseButton;
		public Text mSubscriptionText;
		
		private int mItemIndex;
		public int itemIndex
		{
			get { return mItemIndex; }
			set { mItemIndex = value; }
		}
	}
}
