/*
 * Targeted users: none (0), all (1), selected (2).
 */
namespace StarChef
{
    public enum SCDailyCalendarEventTarget
    {
        eSCDailyCalendarEventTargetedUserNone       = 0,
        eSCDailyCalendarEventTargetedUserAll        = 1,
        eSCDailyCalendarEventTargetedUserSelected   = 2
    }
}
