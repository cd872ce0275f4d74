/*
 * Per-level cash equivalent for coins, keyed by level number.
 */
namespace StarChef
{
    public struct SCCoinsInfo
    {
        public int mLevelNumber;
        public int mCashEquivalent;
    }
}
