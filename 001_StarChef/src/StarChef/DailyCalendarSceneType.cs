using UnityEngine;
using P31;
using StarChef;
using SmartLocalization;
using Server;
using UnityEngine.UI;


namespace StarChef
{
    /// <summary>
    /// Selects which layout the daily calendar scene shows, including a separate tutorial form of
    /// the goal scene.
    /// </summary>
    public enum DailyCalendarSceneType
    {
        eSceneTypeRedeemRewardScene, eSceneTypeGoalScene, eSceneTypeGoalSceneTutorial, eSceneTypeCalendarScene
    };
}
