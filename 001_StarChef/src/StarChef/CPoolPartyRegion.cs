/*
 * Enumerates pool party regions numbered 1 to 4; 0, the enum's default value, names no region.
 */
namespace StarChef
{
	public enum CPoolPartyRegion {

		eSCPoolPartyRegionStage = 1,
		eSCPoolPartyRegionChair = 2,
		eSCPoolPartyRegionPool = 3,
		eSCPoolPartyRegionGround = 4,

	}
}
