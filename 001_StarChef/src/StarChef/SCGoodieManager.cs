/*
 * Plain records with no behavior: goodie counts per level, goodie generation timing and caps,
 * goodie cash equivalents, and crop counts with remaining time for local notifications.
 */
using System;

namespace StarChef 
{	
	public struct SCGoodieLvlMap
	{
		public Int32 mLevel;
		public Int32 mGoodieCnt;
	}
	
	public struct SCGoodiesGenTimeInterval
	{
		public Int32 mGoodiesCount;
		public Int32 mTimeInterval;
		public Int32 mMaxLimit;
	}
	
	public struct SCGoodiesInfo
	{
		public Int32 mLevelNumber;
		public Int32 mMaxLimit;
		public Int32 mTimeInterval;
		public Int32 mCashEquivalent;
		public Int32 mLevelCashEquivalent;
		
	}
	
	public struct SCLocalNotifCropInfo
	{
		public Double mRemTime;
		public Int32 mCount;
	}
}
