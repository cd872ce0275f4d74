/*
 * Slot states: empty (0), kept for sale (1), sold (2), sold to others (3).
 */
namespace StarChef
{
    public enum SCChefStoreSlotStates
    {
        eSCChefStoreSlotStateEmpty = 0,
        eSCChefStoreSlotStateKeptForSale = 1,
        eSCChefStoreSlotStateSold = 2,
        eSCChefStoreSlotStateSoldToOthers = 3
    }
}
