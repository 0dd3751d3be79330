// Stand-in for the economy SDK core's JSON type (Soomla.JSONObject): a small ordered JSON tree with the
// members the store items need to write and read themselves; parsing and writing are done by
// System.Text.Json. Written from what the game's scripts call.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Soomla
{
	public class JSONObject
	{
		enum Kind { Null, Bool, Number, String, Object, Array }

		Kind kind;
		double number;
		bool boolean;
		string text;
		readonly List<KeyValuePair<string, JSONObject>> fields = new List<KeyValuePair<string, JSONObject>>();
		readonly List<JSONObject> items = new List<JSONObject>();

		/// <summary>An empty JSON object.</summary>
		public JSONObject()
		{
			kind = Kind.Object;
		}

		/// <summary>Parses JSON text (an object, or any other JSON value).</summary>
		public JSONObject(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				CopyFrom(document.RootElement);
			}
		}

		JSONObject(JsonElement element)
		{
			CopyFrom(element);
		}

		static JSONObject Value(Kind kind) { JSONObject o = new JSONObject(); o.kind = kind; return o; }

		void CopyFrom(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					kind = Kind.Object;
					foreach (JsonProperty property in element.EnumerateObject())
					{
						SetField(property.Name, new JSONObject(property.Value));
					}
					break;
				case JsonValueKind.Array:
					kind = Kind.Array;
					foreach (JsonElement item in element.EnumerateArray())
					{
						items.Add(new JSONObject(item));
					}
					break;
				case JsonValueKind.Number: kind = Kind.Number; number = element.GetDouble(); break;
				case JsonValueKind.String: kind = Kind.String; text = element.GetString(); break;
				case JsonValueKind.True: kind = Kind.Bool; boolean = true; break;
				case JsonValueKind.False: kind = Kind.Bool; boolean = false; break;
				default: kind = Kind.Null; break;
			}
		}

		/// <summary>The number this value holds (0 when it is not a number).</summary>
		public float n
		{
			get { return kind == Kind.Number ? (float)number : 0f; }
		}

		/// <summary>The string this value holds (null when it is not a string).</summary>
		public string str
		{
			get { return kind == Kind.String ? text : null; }
		}

		internal double Number
		{
			get { return kind == Kind.Number ? number : 0d; }
		}

		/// <summary>The value of a field of this object, or null when there is no such field.</summary>
		public JSONObject this[string name]
		{
			get
			{
				foreach (KeyValuePair<string, JSONObject> field in fields)
				{
					if (field.Key == name)
					{
						return field.Value;
					}
				}
				return null;
			}
		}

		public bool HasField(string name)
		{
			return this[name] != null;
		}

		public void AddField(string name, string value)
		{
			JSONObject v = Value(value == null ? Kind.Null : Kind.String);
			v.text = value;
			SetField(name, v);
		}

		public void AddField(string name, int value)
		{
			AddField(name, (double)value);
		}

		public void AddField(string name, double value)
		{
			JSONObject v = Value(Kind.Number);
			v.number = value;
			SetField(name, v);
		}

		public void AddField(string name, JSONObject value)
		{
			SetField(name, value ?? Value(Kind.Null));
		}

		// A field added again under the same name replaces the earlier value.
		void SetField(string name, JSONObject value)
		{
			kind = Kind.Object;
			for (int i = 0; i < fields.Count; i++)
			{
				if (fields[i].Key == name)
				{
					fields[i] = new KeyValuePair<string, JSONObject>(name, value);
					return;
				}
			}
			fields.Add(new KeyValuePair<string, JSONObject>(name, value));
		}

		/// <summary>The JSON text of this value.</summary>
		public override string ToString()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				{
					Write(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		void Write(Utf8JsonWriter writer)
		{
			switch (kind)
			{
				case Kind.Object:
					writer.WriteStartObject();
					foreach (KeyValuePair<string, JSONObject> field in fields)
					{
						writer.WritePropertyName(field.Key);
						field.Value.Write(writer);
					}
					writer.WriteEndObject();
					break;
				case Kind.Array:
					writer.WriteStartArray();
					foreach (JSONObject item in items)
					{
						item.Write(writer);
					}
					writer.WriteEndArray();
					break;
				case Kind.Number: writer.WriteNumberValue(number); break;
				case Kind.String: writer.WriteStringValue(text); break;
				case Kind.Bool: writer.WriteBooleanValue(boolean); break;
				default: writer.WriteNullValue(); break;
			}
		}
	}
}
