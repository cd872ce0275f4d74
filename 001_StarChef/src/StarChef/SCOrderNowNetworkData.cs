/*
 * Order-now listing records: seller ids and name as strings, and item id, slot, count and price as
 * Int32. There is also a level-to-cash pair.
 */
using System;

namespace StarChef
{
	public struct SCOrderNowItemInfo
	{
		public String mMongoId;
		public String mSellerId;
		public String mSellerName;
		public String mSellerFBId;
		public Int32 mItemID;
		public Int32 mItemSlotId;
		public Int32 mSaleCount;
		public Int32 mSalePrice;
	}
	
	public struct SCOrderNowOrderLevelCashInfo
	{
		public Int32 mLevel;
		public Int32 mCash;
	}
}
