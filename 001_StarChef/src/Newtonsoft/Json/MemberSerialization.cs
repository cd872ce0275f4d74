/*
 * Enumerates member selection: members are included unless they opt out, or only opted-in members
 * are included.
 */
namespace Newtonsoft.Json
{
    public enum MemberSerialization
    {
        OptOut,
        OptIn
    }
}
