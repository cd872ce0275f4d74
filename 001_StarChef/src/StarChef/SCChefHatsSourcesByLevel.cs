/*
 * Chef hat sources numbered 1 to 9, from tutorial to daily login, with no zero member, so a
 * default value matches none. Each name shares one long prefix ending in AttributeSource; the
 * matching list of sinks is SCChefhatSinksByLevel.
 */
namespace StarChef
{
    public enum SCChefHatsSourcesByLevel
    {
        eSCChefHatsSourcesByLevelAttributeSourceTutorial            = 1,
        eSCChefHatsSourcesByLevelAttributeSourceCashConversion      = 2,
        eSCChefHatsSourcesByLevelAttributeSourceChefChallenge       = 3,
        eSCChefHatsSourcesByLevelAttributeSourceCatering            = 4,
        eSCChefHatsSourcesByLevelAttributeSourceFortuneHut          = 5,
        eSCChefHatsSourcesByLevelAttributeSourcePoolParty           = 6,
        eSCChefHatsSourcesByLevelAttributeSourceChefCircleGifts     = 7,
        eSCChefHatsSourcesByLevelAttributeSourceVideoAdRewards      = 8,
        eSCChefHatsSourcesByLevelAttributeSourceDailyLogin          = 9
    }
}
