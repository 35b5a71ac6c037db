using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace ObreDor.MiniJSON
{
	/// <summary>
	/// JSON to and from Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long (whole numbers),
	/// double, bool and null, through System.Text.Json.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Returns null when the text is not JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			try
			{
				using (var document = JsonDocument.Parse(json))
				{
					return Read(document.RootElement);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		static object Read(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (var property in element.EnumerateObject())
						dict[property.Name] = Read(property.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (var item in element.EnumerateArray())
						list.Add(Read(item));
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

		/// <summary>
		/// Writes dictionaries, lists and arrays, strings, numbers, booleans and null; other values as
		/// their ToString text.
		/// </summary>
		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream))
			{
				Write(writer, obj);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter writer, object value)
		{
			if (value == null)
				writer.WriteNullValue();
			else if (value is string)
				writer.WriteStringValue((string)value);
			else if (value is bool)
				writer.WriteBooleanValue((bool)value);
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
			else if (value is IList)
			{
				writer.WriteStartArray();
				foreach (var item in (IList)value)
					Write(writer, item);
				writer.WriteEndArray();
			}
			// float is written in its shortest form, so it reads back equal.
			else if (value is float)
				writer.WriteNumberValue((float)value);
			else if (value is double)
				writer.WriteNumberValue((double)value);
			else if (value is int || value is long)
				writer.WriteNumberValue(Convert.ToInt64(value));
			else
				writer.WriteStringValue(value.ToString());
		}
	}
}
