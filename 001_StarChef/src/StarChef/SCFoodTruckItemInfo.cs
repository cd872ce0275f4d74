/*
 * Holds one sale listing as plain public fields with no behaviour, so any code holding an instance
 * can read or change every value.
 */
namespace StarChef
{
	public class SCFoodTruckItemInfo
	{
		public string mMongoId;
		public string mSellerId;
		public string mSellerName;
		public string mSellerFBId;
		public int mItermID;
		public int mItermSlotId;
		public int mSaleCount;
		public int mSalePrice;
		public int mSaleTime;
		public SCFoodTruckItemStatus mItemStatus;
		public bool mIsSentToServer;
		public int mCreditedCoins;
		public string mPurchasedUserId;
		public string mPurchasedUserName;
	}
}
