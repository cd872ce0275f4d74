/*
 * Enumerates how existing objects are handled during deserialization: auto, reuse, or replace.
 */
namespace Newtonsoft.Json
{
    public enum ObjectCreationHandling
    {
        Auto,
        Reuse,
        Replace
    }
}
