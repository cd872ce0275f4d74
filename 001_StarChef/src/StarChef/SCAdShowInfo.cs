/*
 * Pairs a float cash value count with a float duration; both start at 0.
 */
namespace StarChef
{
    public struct SCAdShowInfo
    {
        public float mCashValueCount;
        public float mDuration;
    }
}
