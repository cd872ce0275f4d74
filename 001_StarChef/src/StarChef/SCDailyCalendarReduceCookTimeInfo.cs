/*
 * Remaining time and reduction percent, both ints.
 */
namespace StarChef
{
    public struct SCDailyCalendarReduceCookTimeInfo
    {
        public int mRemainingTime;
        public int mCookTimeReductionPercent;
    }
}
