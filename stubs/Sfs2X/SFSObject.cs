// Replacement for the SmartFoxServer 2X client's Sfs2X.Entities.Data.SFSObject: a typed key/value container.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Values are stored as put. Numeric getters accept any numeric value (GetDouble on an int,
    /// GetInt on a long or double), array getters convert their elements the same way. A missing
    /// or null key reads as null for strings and arrays and throws for int, double and bool.
    /// </summary>
    public class SFSObject
    {
        /// <summary>
        /// Only int, double, bool, UTF string and their arrays can be put or read here, while the
        /// library's SFSObject also has typed methods for long, short, byte, float and nested
        /// SFSObject values, such as GetLong and GetSFSObject.
        /// </summary>
        readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public void PutUtfString(string key, string value) { data[key] = value; }
        public void PutInt(string key, int value) { data[key] = value; }
        public void PutDouble(string key, double value) { data[key] = value; }
        public void PutBool(string key, bool value) { data[key] = value; }
        public void PutBoolArray(string key, bool[] value) { data[key] = value; }
        public void PutIntArray(string key, int[] value) { data[key] = value; }
        public void PutDoubleArray(string key, double[] value) { data[key] = value; }
        public void PutUtfStringArray(string key, string[] value) { data[key] = value; }

        public bool ContainsKey(string key) { return data.ContainsKey(key); }

        public bool IsNull(string key)
        {
            object value;
            return !data.TryGetValue(key, out value) || value == null;
        }

        public string GetUtfString(string key) { return ToText(Find(key)); }
        public int GetInt(string key) { return ToInt(Value(key)); }
        public double GetDouble(string key) { return ToDouble(Value(key)); }
        public bool GetBool(string key) { return ToBool(Value(key)); }
        public string[] GetUtfStringArray(string key) { return ArrayOf(Find(key), ToText); }
        public bool[] GetBoolArray(string key) { return ArrayOf(Find(key), ToBool); }
        public int[] GetIntArray(string key) { return ArrayOf(Find(key), ToInt); }
        public double[] GetDoubleArray(string key) { return ArrayOf(Find(key), ToDouble); }

        object Find(string key)
        {
            object value;
            data.TryGetValue(key, out value);
            return value;
        }

        object Value(string key)
        {
            object value = Find(key);
            if (value == null)
                throw new KeyNotFoundException("SFSObject has no value for '" + key + "'");
            return value;
        }

        static bool IsNumber(object v)
        {
            return v is int || v is long || v is double || v is float || v is short || v is byte || v is decimal;
        }

        static int ToInt(object v)
        {
            if (!IsNumber(v)) throw Mismatch(v, "int");
            return Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        static double ToDouble(object v)
        {
            if (!IsNumber(v)) throw Mismatch(v, "double");
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        static bool ToBool(object v)
        {
            if (!(v is bool)) throw Mismatch(v, "bool");
            return (bool)v;
        }

        static string ToText(object v)
        {
            if (v == null || v is string) return (string)v;
            if (v is bool || IsNumber(v)) return Convert.ToString(v, CultureInfo.InvariantCulture);
            throw Mismatch(v, "string");
        }

        static T[] ArrayOf<T>(object v, Func<object, T> convert)
        {
            if (v == null || v is T[]) return (T[])v;
            if (!(v is Array)) throw Mismatch(v, typeof(T).Name + "[]");
            return ((Array)v).Cast<object>().Select(convert).ToArray();
        }

        static InvalidCastException Mismatch(object v, string wanted)
        {
            return new InvalidCastException("SFSObject value " + (v == null ? "null" : v.GetType().Name) + " is not " + wanted);
        }

        // ===== JSON =====

        /// <summary>
        /// Builds an SFSObject from a JSON object. Integral numbers become int (long when too large),
        /// fractional ones double; arrays become bool[], string[], int[] or double[] by their elements;
        /// nested objects become SFSObjects.
        /// </summary>
        public static SFSObject NewFromJsonData(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new FormatException("SFSObject JSON must be an object: " + json);
                return (SFSObject)FromJson(doc.RootElement);
            }
        }

        static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (e.TryGetInt32(out i)) return i;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.Object:
                    SFSObject obj = new SFSObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                        obj.data[p.Name] = FromJson(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    object[] items = e.EnumerateArray().Select(FromJson).ToArray();
                    if (items.All(x => x is bool)) return items.Cast<bool>().ToArray();
                    if (items.All(x => x is string)) return items.Cast<string>().ToArray();
                    if (items.All(x => x is int)) return items.Cast<int>().ToArray();
                    if (items.All(IsNumber)) return items.Select(ToDouble).ToArray();
                    return items;
                default:
                    return null;
            }
        }

        /// <summary>The contents as one line of JSON.</summary>
        public string ToJson()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                    Write(writer, this);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            if (v == null) w.WriteNullValue();
            else if (v is string) w.WriteStringValue((string)v);
            else if (v is bool) w.WriteBooleanValue((bool)v);
            else if (v is double || v is float || v is decimal)
            {
                double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                if (double.IsFinite(d)) w.WriteNumberValue(d);
                else w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
            }
            else if (IsNumber(v)) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            else if (v is SFSObject)
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> p in ((SFSObject)v).data)
                {
                    w.WritePropertyName(p.Key);
                    Write(w, p.Value);
                }
                w.WriteEndObject();
            }
            else if (v is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object item in (IEnumerable)v)
                    Write(w, item);
                w.WriteEndArray();
            }
            else w.WriteStringValue(v.ToString());
        }
    }
}
