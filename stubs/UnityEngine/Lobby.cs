// Stand-in for the engine members the lobby's scripts use: a form POST from a dictionary, JsonUtility.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Fills the public fields of a new T from a JSON object; a string field takes any JSON value as its text.</summary>
    public static partial class JsonUtility
    {
        public static T FromJson<T>(string json) where T : new()
        {
            T result = new T();
            foreach (JsonProperty p in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                FieldInfo f = typeof(T).GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (f == null) continue;
                f.SetValue(result, f.FieldType == typeof(string)
                    ? (p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText())
                    : JsonSerializer.Deserialize(p.Value.GetRawText(), f.FieldType));
            }
            return result;
        }
    }
}

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest
    {
        public static UnityWebRequest Post(string url, Dictionary<string, string> formFields)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> field in formFields) form.AddField(field.Key, field.Value);
            return Post(url, form);
        }
    }
}
