/*
 * Sub-areas 0 to 3; SCDecorativeSubTabs uses the same values and adds a board decor tab at 4.
 */
namespace StarChef
{
    public enum SCDecorativeSubAreas
    {
        eSCDecorativeSubAreaWall        = 0,
        eSCDecorativeSubAreaFloor       = 1,
        eSCDecorativeSubAreaWallDecor   = 2,
        eSCDecorativeSubAreaFloorDecor  = 3
    }
}
