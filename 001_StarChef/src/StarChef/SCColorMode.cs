/*
 * Two modes, Alpha (1) and Leaf (2); no member is 0.
 */
namespace StarChef
{
    public enum SCColorMode
    {
        Alpha = 1,
        Leaf = 2
    }
}
