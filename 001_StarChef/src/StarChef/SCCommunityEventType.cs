/*
 * Apart from none, the only event kind is sink, at 1.
 */
namespace StarChef
{
    public enum SCCommunityEventType
    {
        eSCCommunityEventTypeNone = 0,
        eSCCommunityEventTypeSink = 1
    }
}
