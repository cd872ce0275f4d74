/*
 * Maps one level number to a cash count.
 */
namespace StarChef
{
    public struct SCCashLvlMap
    {
        public int mLevel;
        public int mCashCnt;
    }
}
