// Stand-in for Boomlagoon.JSON: JSON objects and values, parsed and printed with System.Text.Json (no arrays).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

	public class JSONObject
	{
		readonly Dictionary<string, JSONValue> _Values = new Dictionary<string, JSONValue>();

		public JSONValue this[string key]
		{
			get
			{
				JSONValue value;
				return _Values.TryGetValue(key, out value) ? value : null;
			}
			set { _Values[key] = value; }
		}

		public void Add(string key, JSONValue value)
		{
			_Values[key] = value;
		}

		public bool ContainsKey(string key)
		{
			return _Values.ContainsKey(key);
		}

		// False when the key is missing or not a boolean.
		public bool GetBoolean(string key)
		{
			JSONValue value = this[key];
			return value != null && value.Boolean;
		}

		// Null when the text is empty or not a JSON object.
		public static JSONObject Parse(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(jsonString))
				{
					return doc.RootElement.ValueKind == JsonValueKind.Object ? JSONValue.From(doc.RootElement).Obj : null;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (KeyValuePair<string, JSONValue> pair in _Values)
			{
				writer.WritePropertyName(pair.Key);
				JSONValue.Write(writer, pair.Value);
			}
			writer.WriteEndObject();
		}

		public override string ToString()
		{
			return JSONValue.Print(Write);
		}
	}

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public bool Boolean { get; private set; }
		public double Number { get; private set; }
		public string Str { get; private set; }
		public JSONObject Obj { get; private set; }

		JSONValue(JSONValueType type)
		{
			Type = type;
		}

		public JSONValue(bool boolean) : this(JSONValueType.Boolean)
		{
			Boolean = boolean;
		}

		public JSONValue(double number) : this(JSONValueType.Number)
		{
			Number = number;
		}

		public JSONValue(string str) : this(JSONValueType.String)
		{
			Str = str;
		}

		public JSONValue(JSONObject obj) : this(JSONValueType.Object)
		{
			Obj = obj;
		}

		public static implicit operator JSONValue(bool boolean)
		{
			return new JSONValue(boolean);
		}

		public static implicit operator JSONValue(double number)
		{
			return new JSONValue(number);
		}

		public static implicit operator JSONValue(string str)
		{
			return new JSONValue(str);
		}

		public static implicit operator JSONValue(JSONObject obj)
		{
			return new JSONValue(obj);
		}

		internal static JSONValue From(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JSONObject obj = new JSONObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj.Add(property.Name, From(property.Value));
					}
					return new JSONValue(obj);
				case JsonValueKind.String:
					return new JSONValue(element.GetString());
				case JsonValueKind.Number:
					return new JSONValue(element.GetDouble());
				case JsonValueKind.True:
				case JsonValueKind.False:
					return new JSONValue(element.GetBoolean());
				case JsonValueKind.Null:
					return new JSONValue(JSONValueType.Null);
				default:
					// Boomlagoon.JSON has JSONArray, but here an array anywhere throws
					// NotSupportedException. Parse catches only JsonException, so such text throws
					// out of Parse rather than giving null.
					throw new NotSupportedException("JSON arrays are not supported by this stand-in");
			}
		}

		internal static void Write(Utf8JsonWriter writer, JSONValue value)
		{
			switch (value == null ? JSONValueType.Null : value.Type)
			{
				case JSONValueType.String:
					writer.WriteStringValue(value.Str);
					break;
				case JSONValueType.Number:
					writer.WriteNumberValue(value.Number);
					break;
				case JSONValueType.Object:
					value.Obj.Write(writer);
					break;
				case JSONValueType.Boolean:
					writer.WriteBooleanValue(value.Boolean);
					break;
				default:
					writer.WriteNullValue();
					break;
			}
		}

		internal static string Print(Action<Utf8JsonWriter> write)
		{
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				write(writer);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		public override string ToString()
		{
			return Print(writer => Write(writer, this));
		}
	}
}
