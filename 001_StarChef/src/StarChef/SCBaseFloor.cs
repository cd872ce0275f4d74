/*
 * Floor areas 0 to 2, value for value the same as SCBaseWall.
 */
namespace StarChef
{
    public enum SCBaseFloor
    {
        eSCBaseFloorRestaurantArea = 0,
        eSCBaseFloorKitchenArea = 1,
        eSCBaseFloorGardenArea = 2
    }
}
