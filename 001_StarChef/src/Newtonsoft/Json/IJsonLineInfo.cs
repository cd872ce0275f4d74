/*
 * Contract exposing the line number and position of a JSON location; HasLineInfo tells whether
 * these are available.
 */
namespace Newtonsoft.Json
{
    public interface IJsonLineInfo
    {
        int LineNumber { get; }
        int LinePosition { get; }

        bool HasLineInfo();
    }
}
