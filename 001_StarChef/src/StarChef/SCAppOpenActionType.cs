/*
 * Two values: no action, 0, which is the default, and invite, 1.
 */
namespace StarChef
{
    public enum SCAppOpenActionType
    {
        eSCAppOpenActionTypeNone = 0,
        eSCAppOpenActionTypeInvite = 1
    }
}
