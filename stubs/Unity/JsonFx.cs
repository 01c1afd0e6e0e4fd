// Stand-in for the JsonFx.Json plug-in: JsonWriter/JsonReader handing on to Newtonsoft.Json.
// Public fields (and properties) are written and read; a reader can give a Type, a T, or Dictionary<string,object>
// (nested objects as Dictionary<string,object>, arrays as object[], numbers as int/long/double).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		readonly TextWriter output;
		public JsonWriter(TextWriter output) { this.output = output; }
		public JsonWriter(System.Text.StringBuilder output) { this.output = new StringWriter(output); }
		public void Write(object value) { output.Write(Serialize(value)); }

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
		};
		public static string Serialize(object value) { return JsonConvert.SerializeObject(value, settings); }
	}

	public class JsonReader
	{
		readonly string input;
		public JsonReader(string input) { this.input = input; }
		public JsonReader(TextReader input) { this.input = input.ReadToEnd(); }

		public object Deserialize() { return Deserialize(input); }
		public object Deserialize(Type type) { return Deserialize(input, type); }
		public T Deserialize<T>() { return Deserialize<T>(input); }

		public static T Deserialize<T>(string json) { return (T)Deserialize(json, typeof(T)); }
		public static object Deserialize(string json, Type type)
		{
			if (type == null || type == typeof(object) || type == typeof(Dictionary<string, object>))
				return Deserialize(json);
			return JsonConvert.DeserializeObject(json, type);
		}
		// untyped: objects as Dictionary<string,object>, arrays as object[]
		public static object Deserialize(string json)
		{
			return plain(JToken.Parse(json));
		}
		static object plain(JToken t)
		{
			switch (t.Type)
			{
				case JTokenType.Object: return ((JObject)t).Properties().ToDictionary(p => p.Name, p => plain(p.Value));
				case JTokenType.Array: return t.Select(plain).ToArray();
				case JTokenType.Integer:
					long l = t.Value<long>();
					return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
				case JTokenType.Null: return null;
				default: return ((JValue)t).Value;
			}
		}
	}
}
