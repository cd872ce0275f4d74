/*
 * Internal single region tag, 30, for the community truck.
 */
namespace StarChef
{
    internal enum SCCommunityEventRegionTag
    {
        eCommunityTruckRegion = 30
    }
}
