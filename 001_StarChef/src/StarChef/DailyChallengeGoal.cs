/*
 * Two enums describe a daily challenge: the kind of goal and the seasonal event it belongs to.
 * Each uses None as 0.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum DailyChallengeGoalType
    {
        eDailyChallengeGoalTypeNone = 0,
        eDailyChallengeGoalTypeRecipe,
        eDailyChallengeGoalTypeFarm
    }
    public enum DailyChallengeGoal
    {
        eDailyChallengeGoalNone = 0,
        eDailyChallengeGoalThanksGiving,
        eDailyChallengeGoalChristmas,
        eDailyChallengeGoalValentine
    }
}
