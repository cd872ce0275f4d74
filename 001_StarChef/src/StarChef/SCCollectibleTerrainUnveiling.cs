/*
 * Level, max count, probability percent and a reward list that starts null, as in the serving and
 * harvesting structs.
 */
using System.Collections.Generic;

namespace StarChef
{
    public struct SCCollectibleTerrainUnveiling
    {
        public uint mLevelNum;
        public uint mMaxCount;
        public uint mProbablityPercent;
        public List<uint> mRewardCollectibles;
    }
}
