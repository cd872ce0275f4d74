/*
 * Scene kinds 0 to 3; redeem reward is 0, so it is the default.
 */
namespace StarChef
{
    public enum SCDailyCalendarSceneType
    {
        eSCSceneTypeRedeemRewardScene   = 0,
        eSCSceneTypeGoalScene           = 1,
        eSCSceneTypeGoalSceneTutorial   = 2,
        eSCSceneTypeCalendarScene       = 3
    }
}
