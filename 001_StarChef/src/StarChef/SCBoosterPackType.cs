/*
 * Booster kinds 1 to 6, with 0 for none.
 */
namespace StarChef
{
    public enum SCBoosterPackType
    {
        eSCBoosterPackTypeNone          = 0,
        eSCBoosterPackTypeGoodies       = 1,
        eSCBoosterPackTypeCookTime      = 2,
        eSCBoosterPackTypeOrderCoins    = 3,
        eSCBoosterPackTypeOrderXP       = 4,
        eSCBoosterPackTypePlantGrowth   = 5,
        eSCBoosterPackTypePlantYield    = 6,
        /// <summary>
        /// Count is 7, one past the last kind, so it can size an array indexed by every value
        /// including None.
        /// </summary>
        eSCBoosterPackTypeCount         = 7
    }
}
