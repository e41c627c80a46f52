using System.Collections.Generic;
using System.Text.Json;

namespace Plugin
{
	/// <summary>
	/// Reads json into objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, whole
	/// numbers as long, other numbers as double, strings, bools and null. Malformed json throws.
	/// </summary>
	public static class Json
	{
		public static object Deserialize (string json)
		{
			using (JsonDocument document = JsonDocument.Parse (json))
			{
				return ToObject (document.RootElement);
			}
		}

		private static object ToObject (JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					{
						Dictionary<string, object> result = new Dictionary<string, object> ();
						foreach (JsonProperty property in element.EnumerateObject ())
						{
							result[property.Name] = ToObject (property.Value);
						}
						return result;
					}
				case JsonValueKind.Array:
					{
						List<object> result = new List<object> ();
						foreach (JsonElement item in element.EnumerateArray ())
						{
							result.Add (ToObject (item));
						}
						return result;
					}
				case JsonValueKind.String:
					return element.GetString ();
				case JsonValueKind.Number:
					{
						long value;
						if (element.TryGetInt64 (out value))
						{
							return value;
						}
						return element.GetDouble ();
					}
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
			}
			return null;
		}
	}
}
