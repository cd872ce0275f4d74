/*
 * Appliance kinds 1 to 6, four general and two garden ones, with 0 for none.
 */
namespace StarChef
{    
    public enum SCApplianceSubTypes
    {
        eSCApplianceNone = 0,
        eSCApplianceCookingStation = 1,
        eSCApplianceOrderWheel = 2,
        eSCApplianceDishWasher = 3,
        eSCApplianceChoppingTable = 4,
        eSCApplianceGardenBBq = 5,
        eSCApplianceGardenOrderWheel = 6
    }
}
