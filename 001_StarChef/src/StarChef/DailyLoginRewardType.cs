/*
 * Kinds of daily login reward. None is 4, so a default-initialized value is RecipeOrFarm, not
 * None.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum DailyLoginRewardType
    {
        eDailyLoginRewardRecipeOrFarm = 0,
        eDailyLoginRewardCash,
        eDailyLoginRewardGoodies,
        eDailyLoginRewardCoins,
        eDailyLoginRewardNone
    }
}
