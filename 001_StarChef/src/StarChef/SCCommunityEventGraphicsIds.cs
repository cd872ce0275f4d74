/*
 * Graphic ids 1 to 7 for a community event: sink item, intro, van, disabled van, and three reward
 * icons for personal goal, completion and leaderboard.
 */
namespace StarChef
{
    public enum SCCommunityEventGraphicsIds
    {
        eSCCommunityEventGraphicsIdSinkItemIcon = 1,
        eSCCommunityEventGraphicsIdIntroIcon = 2,
        eSCCommunityEventGraphicsIdVanIcon = 3,
        eSCCommunityEventGraphicsIdDisabledVanIcon = 4,
        eSCCommunityEventGraphicsIdPersonalGoalRewardIcon = 5,
        eSCCommunityEventGraphicsIdCompletionRewardIcon = 6,
        eSCCommunityEventGraphicsIdLeaderboardRewardIcon = 7
    }
}
