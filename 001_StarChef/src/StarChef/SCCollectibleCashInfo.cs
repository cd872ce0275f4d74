/*
 * Level number and reward count; same layout as the coins and goodies variants.
 */
namespace StarChef
{
    public struct SCCollectibleCashInfo
    {
        public int mLevelNumber;
        public int mRewardCount;
    }
}
