/*
 * Plain field holders with no behavior for a daily calendar feature: an event with its goals,
 * per-day state, and decor or mystery reward entries.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCDailyCalendarEventGoalInfo
    {
        /// <summary>
        /// Each goal entry pairs a type and ID with a required count and a count added so far.
        /// </summary>
        public int mGoalType;
        public int mGoalId;
        public int mGoalReqCnt;
        public int mGoalAddedCnt;
    };

    public class SCDailyCalendarEventDetail
    {
        public int mEventId;
        public bool mIsTargetedUser;
        public int mDayNumber;
        public double mEventStartTime;
        public int mBlockToCollectCount;
        public int mBlockCollectedCount;
        public int mBundleType;
        public int mBundleSize;
        /// <summary>
        /// Has no initializer, so it stays null until a list is assigned.
        /// </summary>
        public List<SCDailyCalendarEventGoalInfo> mDailyCalendarEventGoalInfoList;
    };

    public class SCDailyCalendarDayInfo
    {
        public int mDayNumber;
        public bool mHasShownUnlock;
        public bool mHasShownGoalItemScroll;
        public double mDayStartTime;
        public double mGoalStartTime;
        public int mGoalStatus; //Daily Calendar Goal Status
        public int mDifficultyLevel;
        public int mChefHatRewardCount;
        public int mChefHatSpendCount;
        public bool mIsUserProgressSent;
    };

    public class SCDailyCalendarDecorOrMystryRewardInfo
    {
        public int mIndex;
        public int mDayNumber;
        public int mRewardType;
        public int mRewardState;
        public int mChefHatToSpend;
    };
}
