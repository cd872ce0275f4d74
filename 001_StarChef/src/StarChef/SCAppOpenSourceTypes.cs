/*
 * Two values: no source, 0, which is the default, and one named source, 1.
 */
namespace StarChef
{
    public enum SCAppOpenSourceTypes
    {
        eSCAppOpenSourceTypeNone = 0,
        eSCAppOpenSourceTypeFacebook = 1
    }
}
