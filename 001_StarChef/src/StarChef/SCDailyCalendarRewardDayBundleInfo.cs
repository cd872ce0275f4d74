/*
 * Level number, bundle type and bundle size, all ints.
 */
namespace StarChef
{
    public struct SCDailyCalendarRewardDayBundleInfo
    {
        public int mLevelNumber;
        public int mBundleType;
        public int mBundleSize;
    }
}
