// Stand-in for MiniJSON: reads JSON text into Dictionary<string,object>, List<object>, string, long, double, bool or null (parsing by System.Text.Json).
using System;
using System.Collections;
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
				return ToObject(document.RootElement, () => new Dictionary<string, object>(), () => new List<object>());
		}

		/// Objects and arrays go into the containers the two factories make; the JSON stand-in shares this.
		internal static object ToObject(JsonElement element, Func<IDictionary> newObject, Func<IList> newArray)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					IDictionary dictionary = newObject();
					foreach (JsonProperty property in element.EnumerateObject())
						dictionary[property.Name] = ToObject(property.Value, newObject, newArray);
					return dictionary;
				case JsonValueKind.Array:
					IList list = newArray();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(ToObject(item, newObject, newArray));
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
