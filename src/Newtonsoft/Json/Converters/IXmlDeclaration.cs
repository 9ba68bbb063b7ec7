/*
 * XML declaration node with a read-only version and writable encoding and standalone values.
 */
namespace Newtonsoft.Json.Converters
{
	internal interface IXmlDeclaration : IXmlNode
	{
		string Version { get; }
		string Encoding { get; set; }
		string Standalone { get; set; }
	}
}
