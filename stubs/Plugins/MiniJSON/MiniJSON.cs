// Stands in for MiniJSON in its Hashtable/ArrayList form: JSON text to Hashtable,
// ArrayList, string, double, bool or null (null for text that is not JSON), and back; Newtonsoft.Json does the reading and writing.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try { return From(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })); }
		catch (JsonException) { return null; }
	}

	public static string jsonEncode(object json)
	{
		try { return JsonConvert.SerializeObject(json, new NumberConverter()); }
		catch (JsonException) { return null; }
	}

	static object From(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Hashtable table = new Hashtable();
				foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = From(p.Value);
				return table;
			case JTokenType.Array:
				ArrayList list = new ArrayList();
				foreach (JToken item in token) list.Add(From(item));
				return list;
			case JTokenType.Integer:
			case JTokenType.Float: return (double)token;
			case JTokenType.Boolean: return (bool)token;
			case JTokenType.Null: return null;
			default: return (string)token;
		}
	}
}

/// <summary>Writes floating-point numbers as MiniJSON does: 1 rather than 1.0.</summary>
internal sealed class NumberConverter : JsonConverter
{
	public override bool CanRead { get { return false; } }
	public override bool CanConvert(Type objectType) { return objectType == typeof(double) || objectType == typeof(float); }
	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture)); }
	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) { throw new NotSupportedException(); }
}
