/*
 * A day, its reward type as an int, and a bundle list that is null until assigned.
 */
using System.Collections.Generic;

namespace StarChef
{
    public struct SCDailyCalendarRewardDayInfo
    {
        public int mDay;
        public int mRewardType;
        public List<SCDailyCalendarRewardDayBundleInfo> mBundleInfoList;
    }
}
