/*
 * Lists the daily calendar's scene modes, numbered 0 to 3 in declared order.
 */
using UnityEngine;
using StarChef;
using UnityEngine.UI;


namespace StarChef
{
    public enum DailyCalendarSceneType
    {
        eSceneTypeRedeemRewardScene, eSceneTypeGoalScene, eSceneTypeGoalSceneTutorial, eSceneTypeCalendarScene
    };
}
