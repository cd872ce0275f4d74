/*
 * Per-level rewards: XP, coins and a chef hats probability id.
 */
namespace StarChef
{
    public struct SCCatContRewardInfo
    {
        public int mLvlNum;
        public int mXp;
        public int mCoins;
        public int mChefHatsRewardProbabilityId;
    }
}
