/*
 * Tabs 0 to 3 match SCDecorativeSubAreas; the restaurant board decor tab at 4 has no area
 * counterpart.
 */
namespace StarChef
{
    public enum SCDecorativeSubTabs
    {
        eSCDecorativeSubTabWall                 = 0,                
        eSCDecorativeSubTabFloor                = 1,
        eSCDecorativeSubTabWallDecor            = 2,
        eSCDecorativeSubTabFloorDecor           = 3,
        eSCDecorativeSubTabRestaurantBoardDecor = 4
    }
}
