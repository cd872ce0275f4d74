/*
 * Chooses whether deserialization may use a non-public default constructor, in addition to the
 * default behaviour.
 */
namespace Newtonsoft.Json
{
    public enum ConstructorHandling
    {
        Default = 0,
        AllowNonPublicDefaultConstructor = 1
    }
}
