/*
 * Truck states: none, home, moving, park, numbered 0 to 3.
 */
namespace StarChef
{
    public enum SCCateringTruckState
    {
        eCateringTruckStateNone = 0,
        eCateringTruckStateHome = 1,
        eCateringTruckStateMoving = 2,
        eCateringTruckStatePark = 3
    }
}
