/*
 * Maps a level number to a maximum cook time.
 */
namespace StarChef
{
    public struct SCCatContMaxCookTimeInfo
    {
        public int mLvlNum;
        public int mMaxCookTime;
    }
}
