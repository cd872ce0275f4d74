// Stand-in for MiniJSON (MiniJSON.Json, the small JSON reader and writer that ships with the Facebook SDK for Unity).
// It hands the work on to the framework's System.Text.Json and gives MiniJSON's types: objects as
// Dictionary<string, object>, arrays as List<object>, strings, whole numbers as long, other numbers as double, bool, null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Parses a JSON text; null when the text is null or not JSON.
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		// Writes a value as JSON: dictionaries as objects, lists as arrays, numbers, strings, bools and null;
		// anything else as the string of its ToString().
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					Write(writer, obj);
				}
				return System.Text.Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = ToObject(property.Value);
					return table;
				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(ToObject(item));
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					string raw = element.GetRawText();
					long whole;
					if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
						return whole;
					return double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		static void Write(Utf8JsonWriter writer, object value)
		{
			if (value == null) writer.WriteNullValue();
			else if (value is string) writer.WriteStringValue((string)value);
			else if (value is bool) writer.WriteBooleanValue((bool)value);
			else if (value is IList)
			{
				writer.WriteStartArray();
				foreach (object item in (IList)value) Write(writer, item);
				writer.WriteEndArray();
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is char) writer.WriteStringValue(value.ToString());
			else if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort)
				writer.WriteNumberValue(Convert.ToInt64(value));
			else if (value is ulong) writer.WriteNumberValue((ulong)value);
			else if (value is float || value is double || value is decimal)
			{
				double number = Convert.ToDouble(value);
				if (double.IsNaN(number) || double.IsInfinity(number)) writer.WriteStringValue(number.ToString("R", CultureInfo.InvariantCulture));
				else if (value is float) writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture));
				else writer.WriteNumberValue(number);
			}
			else writer.WriteStringValue(value.ToString());
		}
	}
}
