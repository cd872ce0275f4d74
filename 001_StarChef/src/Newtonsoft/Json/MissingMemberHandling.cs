/*
 * Chooses whether JSON members with no matching target are ignored or raise an error.
 */
namespace Newtonsoft.Json
{
    public enum MissingMemberHandling
    {
        Ignore,
        Error
    }
}
