/*
 * XML element node that can attach attributes and look up namespace prefixes.
 */
namespace Newtonsoft.Json.Converters
{
	internal interface IXmlElement : IXmlNode
	{
		void SetAttributeNode(IXmlNode attribute);
		string GetPrefixOfNamespace(string namespaceURI);
	}
}
