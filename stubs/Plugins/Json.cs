// Stand-ins for two JSON plug-ins, both handing on to System.Text.Json:
//  - WyrmTale.JSON: a JSON object with an indexer, `serialized` (read = write out, set = parse),
//    and typed getters ToInt/ToString/ToJSON/ToArray<T>.
//  - Procurios.Public.JSON.JsonDecode: objects as Hashtable, arrays as ArrayList, numbers as
//    double, strings, bools and null (null when the text is not JSON).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace WyrmTale
{
    public class JSON
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public object this[string key]
        {
            get => fields.TryGetValue(key, out var v) ? v : null;
            set => fields[key] = value;
        }

        public string serialized
        {
            get
            {
                var ms = new MemoryStream();
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Write(w, this);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            set
            {
                fields.Clear();
                using var doc = JsonDocument.Parse(value);
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new FormatException("JSON: not an object");
                foreach (var p in doc.RootElement.EnumerateObject()) fields[p.Name] = Read(p.Value);
            }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var j = new JSON();
                    foreach (var p in e.EnumerateObject()) j.fields[p.Name] = Read(p.Value);
                    return j;
                case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToArray();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); break;
                case JSON j:
                    w.WriteStartObject();
                    foreach (var kv in j.fields) { w.WritePropertyName(kv.Key); Write(w, kv.Value); }
                    w.WriteEndObject();
                    break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case int _: case long _: case short _: case byte _: w.WriteNumberValue(Convert.ToInt64(v)); break;
                case float _: case double _: case decimal _: w.WriteNumberValue(Convert.ToDouble(v)); break;
                case IDictionary d:
                    w.WriteStartObject();
                    foreach (DictionaryEntry kv in d) { w.WritePropertyName(kv.Key.ToString()); Write(w, kv.Value); }
                    w.WriteEndObject();
                    break;
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (var x in list) Write(w, x);
                    w.WriteEndArray();
                    break;
                default: w.WriteStringValue(v.ToString()); break;
            }
        }

        public int ToInt(string key) => fields.TryGetValue(key, out var v) && v != null
            ? v is string s ? int.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt32(v, CultureInfo.InvariantCulture) : 0;
        public string ToString(string key) => fields.TryGetValue(key, out var v) && v != null
            ? v is string s ? s : v is JSON j ? j.serialized : Convert.ToString(v, CultureInfo.InvariantCulture) : "";
        public JSON ToJSON(string key) => fields.TryGetValue(key, out var v) && v is JSON j ? j : new JSON();
        public T[] ToArray<T>(string key)
        {
            if (!fields.TryGetValue(key, out var v) || !(v is IEnumerable list) || v is string) return new T[0];
            return list.Cast<object>().Select(x => x is T t ? t : (T)Convert.ChangeType(x, typeof(T), CultureInfo.InvariantCulture)).ToArray();
        }
        public override string ToString() => serialized;
    }
}

namespace Procurios.Public
{
    public static class JSON
    {
        public static object JsonDecode(string json)
        {
            try { using var doc = JsonDocument.Parse(json); return Read(doc.RootElement); }
            catch (JsonException) { return null; }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var h = new Hashtable();
                    foreach (var p in e.EnumerateObject()) h[p.Name] = Read(p.Value);
                    return h;
                case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Read).ToList());
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
