/*
 * Holds one chef challenge event's configuration as plain public fields: raw entry, preview and
 * end dates as doubles, target user, reward types, level-based reward tables, cook or grow time
 * reductions, and a daily goal map keyed by level number.
 * SCRevChefChallengeConfigManager.InitFromJSON fills these fields, and its getters read them.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace StarChef
{
	// SCChefChallengeEventInfo class
	public class SCChefChallengeEventInfo
	{
		public int mEventId;
		public double mEventEntryStartDate;
		public double mEventEntryEndDate;
		public double mEventEntryPreviewDate;
		public int mEventDurationInDays;
		public int mTargetUser;
		public string mEventKey;
		public int mExtentedRewardDuration;
		public int mFinalRewardType;
		public int mSecondaryRewardType;
		public bool mShouldTerminateEvent;
		public SCChefChallengeTerminationRewardType mTerminationRewardType;
		public int mTerminationRewardCount;
        public int mChefHatEquivalentToKey;
        public int mCashEquivalentToKey;
        public List<SCChefChallengeFinalRewardLevelInfo> mFinalRewardLevelInfoList;
        public List<SCChefChallengeFinalRewardLevelInfo> mSecondaryRewardLevelInfoList;
        public List<SCChefChallengeReduceCookGrowTimeInfo> mReduceCookGrowTimeInfoList;
        public OrderedDictionary mDailyGoalLevelInfoMap;
	}
}
