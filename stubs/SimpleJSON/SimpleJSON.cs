// Replacement for the SimpleJSON library (JSON.Parse and the node API the game reads), handing on to System.Text.Json.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) => new JSONNode(JsonNode.Parse(text));
    }

    public class JSONNode
    {
        protected readonly JsonNode node;
        public JSONNode(JsonNode node) { this.node = node; }

        public JSONNode this[string key] => new JSONNode(node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null);
        public JSONNode this[int index] => new JSONNode(node is JsonArray a && index >= 0 && index < a.Count ? a[index] : null);
        public int Count => node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0;

        /// <summary>
        /// An object or array node reads as its JSON text here, whereas SimpleJSON gives an empty
        /// string for these.
        /// </summary>
        public string Value => node is JsonValue v && v.TryGetValue(out string s) ? s : node?.ToJsonString() ?? "";
        public double AsDouble => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
        public float AsFloat => (float)AsDouble;
        public int AsInt => (int)AsDouble;
        public bool AsBool => node is JsonValue v && v.TryGetValue(out bool b) ? b : bool.TryParse(Value, out b) && b;
        public JSONArray AsArray => new JSONArray(node as JsonArray);

        public static implicit operator string(JSONNode n) => n?.Value;
        public override string ToString() => node?.ToJsonString() ?? "";
    }

    public class JSONArray : JSONNode
    {
        public JSONArray(JsonArray array) : base(array) { }
    }
}
