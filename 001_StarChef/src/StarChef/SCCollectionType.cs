/*
 * Internal collection kinds: none, cash, coin, goody, or all three together at 4.
 */
namespace StarChef
{
    internal enum SCCollectionType
    {
        eSCCollectionTypeNone = 0,
        eSCCollectionTypeCash = 1,
        eSCCollectionTypeCoin = 2,
        eSCCollectionTypeGoody = 3,
        eSCCollectionTypeCashCoinGoody = 4
    }
}
