// Stand-in for Json.NET's internal IXmlNode (internal in the Newtonsoft.Json package too), the base of the
// IXmlDeclaration and IXmlElement interfaces in the game's copy of a part of Json.NET.
namespace Newtonsoft.Json.Converters
{
	internal interface IXmlNode
	{
	}
}
