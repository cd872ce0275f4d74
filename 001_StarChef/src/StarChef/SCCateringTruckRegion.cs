/*
 * Region tags 21 to 23, each 21 more than the matching SCCateringTruckID value.
 */
namespace StarChef
{    
    public enum SCCateringTruckRegion
    {
        eCateringTruckOneRegion = 21,
        eCateringTruckTwoRegion = 22,
        eCateringTruckThreeRegion = 23
    }
}
