/*
 * Enumerates chef store slot states, from empty (0) through kept for sale, sold, buy, FB lock and
 * FB unlock, to FB native ad (6).
 */
namespace StarChef
{
    public enum ChefStoreSceneSlotTags
    {
        eSCChefStoreSceneSlotStateEmpty = 0,
        eSCChefStoreSceneSlotStateKeptForSale = 1,
        eSCChefStoreSceneSlotStateSold = 2,
        eSCChefStoreSceneSlotStateBuy = 3,
		eSCChefStoreSceneSlotStateFBLock = 4,
		eSCChefStoreSceneSlotStateFBUnlock = 5,
		eSCChefStoreSceneSlotStateFBNativeAd = 6
    }
}
