/*
 * Currency kinds 1 to 5, with eSCCurrencyNone as the default 0.
 */
namespace StarChef
{
    public enum SCCurrencyType
    {
        eSCCurrencyNone = 0,
        eSCCurrencyGoodies = 1,
        eSCCurrencyCoins = 2,       
        eSCCurrencyCash = 3,    
        eSCCurrencyChefHats = 4,
        eSCCurrencyService = 5,
    }
}
