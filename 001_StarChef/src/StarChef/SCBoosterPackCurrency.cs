/*
 * Booster pack currency: none (0), IAP (1) or cash (2).
 */
namespace StarChef
{
    public enum SCBoosterPackCurrency
    {
        eSCBoosterPackCurrencyNone = 0,
        eSCBoosterPackCurrencyIAP       = 1,
        eSCBoosterPackCurrencyCash      = 2
    }
}
