// Stand-in for MiniJSON: reads JSON text into Dictionary<string,object>, List<object>, string, long, double, bool or null (parsing by System.Text.Json).
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			using (JsonDocument document = JsonDocument.Parse(json))
				return ToObject(document.RootElement);
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var dictionary = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						dictionary[property.Name] = ToObject(property.Value);
					return dictionary;
				case JsonValueKind.Array:
					var list = new List<object>();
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
}
