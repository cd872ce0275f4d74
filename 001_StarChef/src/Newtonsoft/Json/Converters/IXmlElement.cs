/*
 * Internal XML-node abstraction for an element; it attaches attribute nodes and looks up a
 * namespace's prefix.
 */
namespace Newtonsoft.Json.Converters
{
    internal interface IXmlElement : IXmlNode
    {
        void SetAttributeNode(IXmlNode attribute);
        string GetPrefixOfNamespace(string namespaceURI);
    }
}
