/*
 * Plain data holders for special-event configuration. An event carries its reward settings and a
 * list of goals, each goal holds per-level entries with a goal type, a count and item IDs, and a
 * separate type carries an event's ID, name, start time and end time.
 */
using System.Collections.Generic;

namespace StarChef
{
	public class SCSpecialEventGoalTimeInfo
	{
		public int mEventId;
		public string mEventName;
		public int mStartTime;
		public int mEndTime;

		public SCSpecialEventGoalTimeInfo()
		{
		}
	};

	public class SCSpecialEventGoalLevelInfo
	{
		public int mLevelNo;
		public int mGoalType;
		public int mCount;
		public List<int> mItemList;

		public SCSpecialEventGoalLevelInfo()
		{
			// The item list starts empty, so it can be filled without creating it first.
			mItemList = new List<int>();
		}
	};

	public class SCSpecialEventGoalInfo
	{
		public List<SCSpecialEventGoalLevelInfo> mGoalLevelInfoList;

		public SCSpecialEventGoalInfo()
		{
			mGoalLevelInfoList = new List<SCSpecialEventGoalLevelInfo>();
		}
	};

	public class SCSpecialEventInfo
	{
		public int mEventId;
		public int mEventDuration;
		public int mNoOfGoals;
		public int mLevelOffset;
		public int mCoinRewardPercent;
		public int mXpFactor;
		public int mDecorRewardId;
		public List<SCSpecialEventGoalInfo> mGoalInfoList;

		public SCSpecialEventInfo()
		{
			mGoalInfoList = new List<SCSpecialEventGoalInfo>();
		}
	};
}
