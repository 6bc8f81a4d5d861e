// Stand-in for the MiniJSON library: JSON text <-> Dictionary<string, object>, List<object>, string,
// long/double, bool and null. Parsing and writing are done by System.Text.Json; this only converts shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Returns null when the text is null or not valid JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ToObject(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (var ms = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(w, obj);
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		static void Write(Utf8JsonWriter w, object o)
		{
			if (o == null) { w.WriteNullValue(); return; }
			if (o is string || o is char || o is Enum) { w.WriteStringValue(o.ToString()); return; }
			if (o is bool) { w.WriteBooleanValue((bool)o); return; }
			if (o is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry kv in (IDictionary)o)
				{
					w.WritePropertyName(kv.Key.ToString());
					Write(w, kv.Value);
				}
				w.WriteEndObject();
				return;
			}
			if (o is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object item in (IEnumerable)o) Write(w, item);
				w.WriteEndArray();
				return;
			}
			if (o is float) { w.WriteRawValue(((float)o).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (o is double || o is decimal) { w.WriteNumberValue(Convert.ToDouble(o)); return; }
			if (o is ulong) { w.WriteNumberValue((ulong)o); return; }
			if (o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long)
			{
				w.WriteNumberValue(Convert.ToInt64(o));
				return;
			}
			w.WriteStringValue(o.ToString());
		}
	}
}
