/*
 * Ids start at 1, so AchievementClaim is 4; no member is 0.
 */
namespace StarChef
{
    public enum SCAdTierPlacementIds
    {
        eSCAdTierPlacementIdResumeGame = 1,
        eSCAdTierPlacementIdNonIAP,
        eSCAdTierPlacementIdRestaurantReturn,
        eSCAdTierPlacementIdAchievementClaim
    }
}
