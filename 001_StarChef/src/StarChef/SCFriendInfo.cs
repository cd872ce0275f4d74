/*
 * Plain data holders for friends, friend requests and gifts, and per-type request counts.
 */
namespace StarChef
{
	public class SCFriendInfo
	{
		public string mFriendUniqueID;
		public string mFriendFBID;
		public string mFriendGCID;
		public string mFriendName;
		public string mFriendImage;
		public int mLevelNumber;
		public int mStarNumber;
		public bool mIsFBFriend;
		public bool mIsGCFriend;
		public double mFriendGiftTime;
		public double mFriendAddedTime;
		public double mFriendRecentActiveTime;

		public SCFriendInfo()
		{
			mFriendUniqueID = string.Empty;
			mFriendFBID = string.Empty;
			mFriendGCID = string.Empty;
			mFriendName = string.Empty;
			mFriendImage = string.Empty;
			mLevelNumber = 0;
			mStarNumber = 0;
			mIsFBFriend = false;
			mIsGCFriend = false;
			mFriendGiftTime = 0;
			mFriendAddedTime = 0;
			mFriendRecentActiveTime = 0;
		}

		/// <summary>
		/// Bit flags: the FB flag gives 2, the GC flag gives 1, and both give 3.
		/// </summary>
		public int GetFriendType()
		{
			int aFriendType = 0;
			if(mIsFBFriend)
			{
				aFriendType |= 2;
			}
			if(mIsGCFriend)
			{
				aFriendType |= 1;
			}
			return aFriendType;
		}
	}

	public struct SCFriendRequestAndGiftInfo
	{
		public string mUserGiftID;
		public string mFriendFromID;
		public string mFriendFBID;
		public string mFriendUniqueID;
		public string mName;
		public int mPostState;
		public int mPostType;
		public int mCount;
		public int mLevel;
		public int mStar;
		public double mStartTime;

		public string GetUniqueID()
		{
			// When the sender id equals the non-empty FB id, the stored unique id is returned
			// instead. Otherwise the sender id itself serves as the unique id.
			return (!string.IsNullOrEmpty(mFriendFBID) && mFriendFromID == mFriendFBID)?mFriendUniqueID:mFriendFromID;
		}
	}

	public class SCRequestCountInfo
	{
		public System.Collections.Generic.List<int> mCaterRecipeIds;
		public int mTotalCount;
		public int mNoneCount;
		public int mWaterCount;
		public int mCookCount;
		public int mCaterCount;

		public SCRequestCountInfo()
		{
			// The list starts empty, so it is never null after construction, while the counters
			// start at 0.
			mCaterRecipeIds = new System.Collections.Generic.List<int>();
		}
	}
}
