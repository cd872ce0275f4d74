/*
 * Declares chef challenge enums: event kinds, difficulty levels (Default at 0, then Easy 1 through
 * Hard 3), and scene types for goals, reward info, and the calendar.
 */
namespace StarChef
{
    public enum ChefChallengeApsalarEventType
    {
        eDailyGoalsCompleted = 0,
        eRewardClaimed,
    }

    public enum ChefChallengeDifficultyLevel
    {
        eChefChallengeDifficultyLevelDefault = 0,
        eChefChallengeDifficultyLevelEasy,
        eChefChallengeDifficultyLevelMedium,
        eChefChallengeDifficultyLevelHard,
    }

    public enum ChefChallengeSceneType
    {
        eSceneTypeGoalScene = 0,
        eSceneTypeRewardInfoScene,
        eSceneTypeCalendarScene,
    }

    
}
