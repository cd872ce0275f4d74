/*
 * Enumerates how required a JSON member is: default, allow null, or always.
 */
namespace Newtonsoft.Json
{
    public enum Required
    {
        Default,
        AllowNull,
        Always
    }
}
