/*
 * Event states: none, active, completing, completed, numbered 0 to 3.
 */
namespace StarChef
{
    public enum SCCommunityEventState
    {
        eSCCommunityEventStateNone = 0,
        eSCCommunityEventStateActive = 1,
        eSCCommunityEventStateCompleting = 2,
        eSCCommunityEventStateCompleted = 3,
    }
}
