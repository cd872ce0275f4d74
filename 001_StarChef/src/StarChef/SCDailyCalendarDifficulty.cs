/*
 * Difficulty 1 to 5, very easy to very hard, with None at 0; same values as
 * SCChefChallengeDifficulty.
 */
namespace StarChef
{
    public enum SCDailyCalendarDifficulty
    {
        eSCDailyCalendarDifficultyNone      = 0,
        eSCDailyCalendarDifficultyVeryEasy  = 1,
        eSCDailyCalendarDifficultyEasy      = 2,
        eSCDailyCalendarDifficultyMedium    = 3,
        eSCDailyCalendarDifficultyHard      = 4,
        eSCDailyCalendarDifficultyVeryHard  = 5
    }
}
