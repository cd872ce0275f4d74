/*
 * Reward kinds: decor (0), mystery box (1), bundle (2); decor is the default.
 */
namespace StarChef
{
    public enum SCDailyCalendarRewardType
    {
        eDailyCalendarRewardTypeDecor       = 0,
        eDailyCalendarRewardTypeMysteryBox  = 1,
        eDailyCalendarRewardTypeBundle      = 2
    }
}
