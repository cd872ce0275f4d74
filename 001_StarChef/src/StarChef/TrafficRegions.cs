using UnityEngine;
using StarChef;

namespace StarChef
{
    /// <summary>
    /// Region numbers of the traffic config; the values are fixed and must stay in step with where
    /// they are used. The two entrances hold the paths where gifts are dropped; the pool party's
    /// regions begin at 24 and run up by one.
    /// </summary>
    enum ECTrafficRegionNumber
    {
        eSCRegionNumberMainEntrance = 1,
        eSCRegionNumberGarden = 2,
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
