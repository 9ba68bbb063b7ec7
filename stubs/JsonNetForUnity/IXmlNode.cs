// Stand-in for JSON .NET for Unity's internal XML node interface, which the src/Newtonsoft fragments extend.
namespace Newtonsoft.Json.Converters
{
	internal interface IXmlNode
	{
	}
}
