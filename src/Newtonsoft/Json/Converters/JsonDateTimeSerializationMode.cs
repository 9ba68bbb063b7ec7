/*
 * Lists four date-time serialization modes, Local through RoundtripKind, numbered 0 to 3.
 */
namespace Newtonsoft.Json.Converters
{
	public enum JsonDateTimeSerializationMode
	{
		Local = 0,
		Utc = 1,
		Unspecified = 2,
		RoundtripKind = 3
	}
}
