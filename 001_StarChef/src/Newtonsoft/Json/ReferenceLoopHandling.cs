/*
 * Enumerates the response to a reference loop: error, ignore, or serialize.
 */
namespace Newtonsoft.Json
{
    public enum ReferenceLoopHandling
    {
        Error,
        Ignore,
        Serialize
    }
}
