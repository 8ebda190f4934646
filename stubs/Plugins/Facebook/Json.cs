// Stands in for Facebook.MiniJSON (the Facebook SDK's JSON): text to Dictionary<string, object>, List<object>,
// string, long, double, bool or null (null for text that is not JSON), and back; Newtonsoft.Json does the work.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try { return From(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })); }
			catch (JsonException) { return null; }
		}

		public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj, new NumberConverter()); }

		static object From(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = From(p.Value);
					return dict;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken item in token) list.Add(From(item));
					return list;
				case JTokenType.Integer: return (long)token;
				case JTokenType.Float: return (double)token;
				case JTokenType.Boolean: return (bool)token;
				case JTokenType.Null: return null;
				default: return (string)token;
			}
		}
	}
}
