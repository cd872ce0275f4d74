/*
 * Maps a level to a coin count, as SCCashLvlMap does for cash.
 */
namespace StarChef
{
    public struct SCCoinLvlMap
    {
        public int mLevel;
        public int mCoinsCnt;
    }
}
