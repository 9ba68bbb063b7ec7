// Stand-in for the JSON parser VersionChecker uses: reads JSON text into Hashtable, ArrayList, string, long, double, bool or null (parsing by System.Text.Json).
using System.Collections;
using System.Text.Json;

public static class JSON
{
	public static object ParseJSON(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return MiniJSON.Json.ToObject(document.RootElement, () => new Hashtable(), () => new ArrayList());
	}
}
