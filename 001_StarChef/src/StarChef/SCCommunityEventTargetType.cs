/*
 * Targets: none (0), specific devices (1), or all (2).
 */
namespace StarChef
{
    public enum SCCommunityEventTargetType
    {
        eSCCommunityEventTargetTypeNone = 0,
        eSCCommunityEventTargetTypeSpecificDevices = 1,
        eSCCommunityEventTargetTypeToAll = 2
    }
}
