/*
 * Collectible kinds 1 to 11: six generic numbered types, then cash, coin, goodies, XP and chef
 * hats at 7 to 11. No member is 0, so a default value matches none.
 */
namespace StarChef
{
    public enum SCCollectibleSubTypes
    {
        eSCCollectibleType1 = 1,
        eSCCollectibleType2 = 2,
        eSCCollectibleType3 = 3,
        eSCCollectibleType4 = 4,
        eSCCollectibleType5 = 5,
        eSCCollectibleType6 = 6,
        eSCCollectibleTypeCash      = 7,
        eSCCollectibleTypeCoin      = 8,
        eSCCollectibleTypeGoodies   = 9,
        eSCCollectibleTypeXp        = 10,
        eSCCollectibleTypeChefHats  = 11
    }
}
