/*
 * Wall areas 0 to 2, matching SCBaseFloor member for member.
 */
namespace StarChef
{
    public enum SCBaseWall
    {
        eSCBaseWallRestaurantArea = 0,
        eSCBaseWallKitchenArea = 1,
        eSCBaseWallGardenArea = 2
    }
}
