/*
 * Goal status 0 to 5, value for value the same as SCChefChallengeDailyGoalStatus.
 */
namespace StarChef
{
    public enum SCDailyCalendarGoal
    {
        eSCDailyCalendarGoalNone        = 0,
        eSCDailyCalendarGoalActive      = 1,
        eSCDailyCalendarGoalLocked      = 2,
        eSCDailyCalendarGoalCompleted   = 3,
        eSCDailyCalendarGoalFailed      = 4,
        eSCDailyCalendarGoalNotAttempted = 5
    }
}
