// Stand-in for the MiniJSON plug-in (MiniJSON.Json): JSON text to and from Dictionary<string,object> / List<object> /
// string / long / double / bool / null, as its callers expect; the parsing and writing are System.Text.Json's.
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
        // Null when the text is not JSON.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj)
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(stream)) Write(w, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            if (v == null) w.WriteNullValue();
            else if (v is string) w.WriteStringValue((string)v);
            else if (v is bool) w.WriteBooleanValue((bool)v);
            else if (v is IDictionary)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry kv in (IDictionary)v)
                {
                    w.WritePropertyName(kv.Key.ToString());
                    Write(w, kv.Value);
                }
                w.WriteEndObject();
            }
            else if (v is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object x in (IEnumerable)v) Write(w, x);
                w.WriteEndArray();
            }
            else if (v is float) w.WriteNumberValue(decimal.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture));
            else if (v is double || v is decimal || v is int || v is long || v is short || v is byte || v is uint || v is ulong || v is sbyte || v is ushort)
                w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture));
            else w.WriteStringValue(v.ToString());
        }
    }
}
