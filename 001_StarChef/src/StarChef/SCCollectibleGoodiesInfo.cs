/*
 * Level number and reward count for collectible goodies.
 */
namespace StarChef
{
    public struct SCCollectibleGoodiesInfo
    {
        public int mLevelNumber;
        public int mRewardCount;
    }
}
