/*
 * Same fields as SCCollectibleDailyLogin: level, max count, hours, two next-gift times and a
 * reward list that starts null.
 */
using System.Collections.Generic;

namespace StarChef
{
    public struct SCCollectibleFriendVisiting
    {
        public uint mLevelNum;
        public uint mMaxCount;
        public uint mTimeInHours;
        public uint mNextMysteryGiftTime;
        public uint mNextMysteryGiftSkipTime;
        public List<uint> mRewardCollectibles;
    }
}
