/*
 * Enumerates JSON output layout: compact (None) or indented.
 */
namespace Newtonsoft.Json
{
    public enum Formatting
    {
        None,
        Indented
    }
}
