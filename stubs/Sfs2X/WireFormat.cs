// Part of the small working replacement for the SmartFox client API: our own wire form between it
// and the game server stand-in (stubs/GameServer). Every message is an SFSObject written as one
// line of JSON, each value as [type, value] so ints, longs, floats, doubles, bools, strings, arrays
// and nested objects come back as what was put. The stand-in also reads its plain-JSON data files
// here (FromPlainJson), guessing each value's type, and prints a message for a person (ToPlainJson).
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Sfs2X.Entities.Data;

namespace Sfs2X.Protocol
{
	public static class WireFormat
	{
		public static string Write(ISFSObject message)
		{
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream))
			{
				WriteObject(w, (SFSObject)message);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		public static SFSObject Read(string line)
		{
			using (JsonDocument doc = JsonDocument.Parse(line))
			{
				return ReadObject(doc.RootElement);
			}
		}

		/// <summary>A plain JSON object as an SFSObject: whole numbers become int (long when too big),
		/// other numbers double, arrays SFSArray.</summary>
		public static SFSObject FromPlainJson(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return (SFSObject)Guess(doc.RootElement);
			}
		}

		/// <summary>An SFSObject as plain JSON, its types left out (for a person to read).</summary>
		public static string ToPlainJson(ISFSObject message)
		{
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				WritePlain(w, message);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void WritePlain(Utf8JsonWriter w, object v)
		{
			switch (v)
			{
				case SFSObject o:
					w.WriteStartObject();
					foreach (var pair in o.values)
					{
						w.WritePropertyName(pair.Key);
						WritePlain(w, pair.Value);
					}
					w.WriteEndObject();
					break;
				case SFSArray a:
					w.WriteStartArray();
					foreach (object item in a.values) WritePlain(w, item);
					w.WriteEndArray();
					break;
				default:
					JsonSerializer.Serialize(w, v);
					break;
			}
		}

		static void WriteObject(Utf8JsonWriter w, SFSObject o)
		{
			w.WriteStartObject();
			foreach (var pair in o.values)
			{
				w.WritePropertyName(pair.Key);
				WriteValue(w, pair.Value);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v)
		{
			w.WriteStartArray();
			switch (v)
			{
				case bool b: w.WriteStringValue("bool"); w.WriteBooleanValue(b); break;
				case int i: w.WriteStringValue("int"); w.WriteNumberValue(i); break;
				case long l: w.WriteStringValue("long"); w.WriteNumberValue(l); break;
				case float f: w.WriteStringValue("float"); w.WriteNumberValue(f); break;
				case double d: w.WriteStringValue("double"); w.WriteNumberValue(d); break;
				case string s: w.WriteStringValue("utf"); w.WriteStringValue(s); break;
				case int[] ints:
					w.WriteStringValue("int[]");
					w.WriteStartArray();
					foreach (int i in ints) w.WriteNumberValue(i);
					w.WriteEndArray();
					break;
				case string[] strings:
					w.WriteStringValue("utf[]");
					w.WriteStartArray();
					foreach (string s in strings) w.WriteStringValue(s);
					w.WriteEndArray();
					break;
				case SFSObject o: w.WriteStringValue("obj"); WriteObject(w, o); break;
				case SFSArray a:
					w.WriteStringValue("arr");
					w.WriteStartArray();
					foreach (object item in a.values) WriteValue(w, item);
					w.WriteEndArray();
					break;
				default: w.WriteStringValue("null"); w.WriteNullValue(); break;
			}
			w.WriteEndArray();
		}

		static SFSObject ReadObject(JsonElement e)
		{
			SFSObject o = new SFSObject();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				o.values[p.Name] = ReadValue(p.Value);
			}
			return o;
		}

		static object ReadValue(JsonElement e)
		{
			JsonElement v = e[1];
			switch (e[0].GetString())
			{
				case "bool": return v.GetBoolean();
				case "int": return v.GetInt32();
				case "long": return v.GetInt64();
				case "float": return v.GetSingle();
				case "double": return v.GetDouble();
				case "utf": return v.GetString();
				case "int[]": return v.EnumerateArray().Select(x => x.GetInt32()).ToArray();
				case "utf[]": return v.EnumerateArray().Select(x => x.GetString()).ToArray();
				case "obj": return ReadObject(v);
				case "arr":
					SFSArray a = new SFSArray();
					a.values.AddRange(v.EnumerateArray().Select(ReadValue));
					return a;
				default: return null;
			}
		}

		static object Guess(JsonElement v)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.Object:
					SFSObject o = new SFSObject();
					foreach (JsonProperty p in v.EnumerateObject()) o.values[p.Name] = Guess(p.Value);
					return o;
				case JsonValueKind.Array:
					SFSArray a = new SFSArray();
					a.values.AddRange(v.EnumerateArray().Select(Guess));
					return a;
				case JsonValueKind.String: return v.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number:
					int i;
					long l;
					if (v.TryGetInt32(out i)) return i;
					if (v.TryGetInt64(out l)) return l;
					return v.GetDouble();
				default: return null;
			}
		}
	}
}
