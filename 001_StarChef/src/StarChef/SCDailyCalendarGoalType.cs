/*
 * Goal type: none, recipe or farm, matching SCChefChallengeDailyGoalItemType.
 */
namespace StarChef
{
    public enum SCDailyCalendarGoalType
    {
        eDailyCalendarGoalTypeNone      = 0,
        eDailyCalendarGoalTypeRecipe    = 1,
        eDailyCalendarGoalTypeFarm      = 2
    }
}
