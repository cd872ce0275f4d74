/*
 * Reward states: locked (0), active (1) and complete (2); locked is the default.
 */
namespace StarChef
{
    public enum SCDailyCalendarDecorOrMystry
    {
        eSCDailyCalendarDecorOrMystryRewardStateLocked      = 0,
        eSCDailyCalendarDecorOrMystryRewardStateActive      = 1,
        eSCDailyCalendarDecorOrMystryRewardStateComplete    = 2
    }
}
