// Stand-in for the JSON parser VersionChecker uses: reads JSON text into Hashtable, ArrayList, string, long, double, bool or null (parsing by System.Text.Json).
using System.Collections;
using System.Text.Json;

public static class JSON
{
	public static object ParseJSON(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return ToObject(document.RootElement);
	}

	private static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
					table[property.Name] = ToObject(property.Value);
				return table;
			case JsonValueKind.Array:
				var list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long whole;
				if (element.TryGetInt64(out whole))
					return whole;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
