/*
 * Holds one region tag, 31, for the Halloween ghost region.
 */
namespace StarChef
{
	internal enum SCHalloweenEventRegionTag
	{
		eHalloweenGhostRegion = 31,
	}
}
