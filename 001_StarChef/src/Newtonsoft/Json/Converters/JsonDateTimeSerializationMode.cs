/*
 * Enumerates how DateTime values are treated when serialized: local, UTC, unspecified, or
 * round-trip kind.
 */
namespace Newtonsoft.Json.Converters
{
    public enum JsonDateTimeSerializationMode
    {
        Local,
        Utc,
        Unspecified,
        RoundtripKind
    }
}
