/*
 * Level number and reward count for collectible coins.
 */
namespace StarChef
{
    public struct SCCollectibleCoinsInfo
    {
        public int mLevelNumber;
        public int mRewardCount;
    }
}
