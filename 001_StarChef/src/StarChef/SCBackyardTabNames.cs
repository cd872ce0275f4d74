/*
 * Two backyard tabs: crops at 0, trees at 1.
 */
namespace StarChef
{
    public enum SCBackyardTabNames
    {
        eSCBackyardTabCrops = 0,
        eSCBackyardTabTrees = 1
    }
}
