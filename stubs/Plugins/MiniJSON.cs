// Stand-in for the MiniJSON plugin (JSON to and from plain objects); System.Text.Json does the
// parsing and the writing. Objects read as Dictionary<string, object>, arrays as List<object>,
// numbers as long (whole) or double, and true/false/null as bool and null.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON {
    public static class Json {
        /// <summary>The value the JSON text holds; null for null or malformed text.</summary>
        public static object Deserialize(string json) {
            if (json == null) return null;
            try {
                using (JsonDocument doc = JsonDocument.Parse(json)) {
                    return Read(doc.RootElement);
                }
            } catch (JsonException) {
                return null;
            }
        }

        static object Read(JsonElement e) {
            switch (e.ValueKind) {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>JSON text of a dictionary, list, string, long, double, bool or null; other values
        /// are written as their ToString() text.</summary>
        public static string Serialize(object obj) {
            using (var stream = new MemoryStream()) {
                using (var writer = new Utf8JsonWriter(stream)) {
                    Write(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object value) {
            if (value == null) {
                w.WriteNullValue();
            } else if (value is string) {
                w.WriteStringValue((string)value);
            } else if (value is bool) {
                w.WriteBooleanValue((bool)value);
            } else if (value is IDictionary) {
                w.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value) {
                    w.WritePropertyName(entry.Key.ToString());
                    Write(w, entry.Value);
                }
                w.WriteEndObject();
            } else if (value is IList) {
                w.WriteStartArray();
                foreach (object item in (IList)value) Write(w, item);
                w.WriteEndArray();
            } else if (value is long) {
                w.WriteNumberValue((long)value);
            } else if (value is double) {
                w.WriteNumberValue((double)value);
            } else {
                w.WriteStringValue(value.ToString());
            }
        }
    }
}
