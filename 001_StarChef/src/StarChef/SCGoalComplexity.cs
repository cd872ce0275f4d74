/*
 * Goal difficulty runs from 1 (very easy) to 5 (very difficult); 0 is the none value, named
 * eSCDailyCalendarDifficultyNone.
 */
namespace StarChef
{
	internal enum SCGoalComplexity
	{
		eSCDailyCalendarDifficultyNone = 0,
		eSCGoalComplexityVeryEasy = 1,
		eSCGoalComplexityEasy = 2,
		eSCGoalComplexityAverage = 3,
		eSCGoalComplexityDifficult = 4,
		eSCGoalComplexityVeryDifficult = 5,
	}
}
