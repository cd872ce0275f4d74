/*
 * Plain data holders for a catering order event: the current event's timing and rewards, the ids
 * of its recipes with per-recipe fill and help-request progress keyed by int id, and the recipe
 * ids of the next event. Each constructor allocates its lists and dictionary, so the collections
 * are never null after construction, though callers can still replace them because the fields are
 * public.
 */
using System.Collections.Generic;


namespace StarChef
{
	public class SCCateringOrderRecipeInfo
	{
		public int mCountPerContainer = 0;
		public int mRequiredCount = 0;
		public int mFilledRecipeCount = 0;
		public int mHelpReqCount = 0;
		public List<int> mFilledContainerIndexList = null;
		public List<int> mHelpRequestIndexList = null;
		public int mXpPerContainerCount = 0;
		public int mCoinsPerContainerCount = 0;
		
		public SCCateringOrderRecipeInfo()
		{
			mFilledContainerIndexList = new List<int>();
			mHelpRequestIndexList = new List<int>();
		}
	};

	public class SCCateringOrderTruckInfo
	{
		public string mEventName = null;
		public double mEventStartTime = 0;
		public double mExtendedEventDuration = 0;
		public int mXpForEventCount = 0;
		public int mCoinsForEventCount = 0;
		public int mChefHatsForEventId = 0;
		public int mChefHatsForEventCount = 0;
		public List<int> mRecipeList = null;
		public Dictionary<int, SCCateringOrderRecipeInfo> mRecipeInfo = null;
		public bool mIsRewardCompleted = false;
		
		public SCCateringOrderTruckInfo()
		{
			mRecipeList = new List<int>();
			mRecipeInfo = new Dictionary<int, SCCateringOrderRecipeInfo>();			
		}
	};

	public class SCCateringOrderNextEventInfo
	{
		public string mEventName = null;
		public List<int> mRecipeList = null;

		public SCCateringOrderNextEventInfo()
		{
			mRecipeList = new List<int>();
		}
	};
}
