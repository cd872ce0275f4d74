/*
 * Fixed tag values for two animations.
 */
namespace StarChef
{
    public enum SCDailyBonusBox
    {
        eSCDailyBonusBoxBonusAnim3  = 9522,
        eSCDailyBonusBoxSpecialAnim = 11051
    }
}
