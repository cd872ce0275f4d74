/*
 * Benefit kinds are numbered 0 to 12, followed by eTotalBenifitTypeCount at 13. That value equals
 * the number of real benefits, so it can size arrays or bound loops.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum TelraRaBenifitType
    {
        eIncreasedMaxGoodieLimit = 0,
        eFasterPlotConstruction,
        eFasterBuildingPlotConstruction,
        eFasterApplianceDelivery,
        eXPBoostForOrders,
        eFreeSkipOnCookingTime,
        eExtraDailyHelpRequests,
        eFreeAcademySlot,
        eFreeWorkshopSlot,
        eFreeJoeServicesForDay,
        eEnhancedDailyBonus,
        eIncreasedFreqOfRoadSideGift,
        eFreeSkatingWaiters,
        eTotalBenifitTypeCount
    }
}
