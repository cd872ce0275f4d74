/*
 * Per-level login reward: goodies, coins, cash and XP each have a base field and an Inc field,
 * plus a reward count.
 */
namespace StarChef
{
    public struct SCDailyLoginLevelInfo
    {
        public int mLevel;
        public int mGoodies;
        public int mGoodiesInc;
        public int mCoins;
        public int mCoinsInc;
        public int mCash;
        public int mCashInc;
        public int mXp;
        public int mXpInc;
        public int mRewardCount;
    }
}
