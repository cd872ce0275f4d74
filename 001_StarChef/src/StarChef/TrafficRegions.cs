using UnityEngine;
using StarChef;

namespace StarChef
{
    /// <summary>
    /// Region numbers begin at 24 and run up by one; the values are fixed and must stay in step
    /// with where they are used.
    /// </summary>
    enum ECTrafficRegionNumber
    {
        eSCRegionNumberPoolPartyStageDance = 24,
        eSCRegionNumberPoolPartyGroundDance = 25,
        eSCRegionNumberPoolPartyWaterPos = 26,
        eSCRegionNumberPoolPartyGuestHappinessBubblePos = 27,
        eSCRegionNumberPoolPartyWaiterPos = 28,
        eSCRegionNumberPoolPopupPos = 29
    }
    /// <summary>
    /// None is zero, so a default value means no traffic region.
    /// </summary>
    public enum ECTrafficRegions
    {
        eSCTrafficRegionNone = 0,
        eSCTrafficRegionPrivate,
        eSCTrafficRegionPublic
    }
}
