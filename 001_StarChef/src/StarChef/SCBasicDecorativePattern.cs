/*
 * Pattern kind: none (0), wall (1) or floor (2).
 */
namespace StarChef
{
    public enum SCBasicDecorativePattern
    {
        ePatternNone = 0,
        ePatternWall = 1,
        ePatternFloor = 2
    }
}
