/*
 * Banner ad config ids counting up by one from 1, FortuneHut, to 10, FarmItems; no member is 0, so
 * a default value matches none.
 */
namespace StarChef
{
    public enum SCBannerAdConfigId
    {
        eSCBannerAdConfigIdFortuneHut = 1,
        eSCBannerAdConfigIdJoeService,
        eSCBannerAdConfigIdSupermarket,
        eSCBannerAdConfigIdChefCircle,
        eSCBannerAdConfigIdGifts,
        eSCBannerAdConfigIdAppliance,
        eSCBannerAdConfigIdDecor,
        eSCBannerAdConfigIdTableSet,
        eSCBannerAdConfigIdStaffs,
        eSCBannerAdConfigIdFarmItems
    }
}
