/*
 * Per-level daily login collectible settings, all unsigned; the reward list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace StarChef
{
    public struct SCCollectibleDailyLogin
    {
        public uint mLevelNum;
        public uint mMaxCount;
        public uint mTimeInHours;
        public uint mNextMysteryGiftTime;
        public uint mNextMysteryGiftSkipTime;
        public List<uint> mRewardCollectibles;
    }
}
