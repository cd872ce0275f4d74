/*
 * Per-level cash settings: max limit, time interval and a cash equivalent.
 */
namespace StarChef
{
    public struct SCCashInfo
    {
        public int mLevelNumber;
        public int mMaxLimit;
        public int mTimeInterval;
        public int mLevelCashEquivalent;
    }
}
