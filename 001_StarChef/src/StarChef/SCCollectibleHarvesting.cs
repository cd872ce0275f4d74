/*
 * Level, max count and probability percent, plus a reward list that starts null.
 */
using System.Collections.Generic;

namespace StarChef
{
    public struct SCCollectibleHarvesting
    {
        public uint mLevelNum;
        public uint mMaxCount;
        public uint mProbablityPercent;
        public List<uint> mRewardCollectibles;
    }
}
