// Stand-in for the SimpleJSON library: the reading the scripts use (JSON.Parse, indexers, Value,
// Count), handing the parsing on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly string value;
        readonly List<JSONNode> items = new List<JSONNode>();
        readonly Dictionary<string, JSONNode> members = new Dictionary<string, JSONNode>();

        JSONNode(string value) { this.value = value; }
        JSONNode(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: foreach (JsonProperty p in e.EnumerateObject()) members[p.Name] = new JSONNode(p.Value); break;
                case JsonValueKind.Array: items.AddRange(e.EnumerateArray().Select(x => new JSONNode(x))); break;
                case JsonValueKind.String: value = e.GetString(); break;
                // A JSON null gives an empty Value in this stub, unlike SimpleJSON, whose null
                // node gives the text null as its Value.
                case JsonValueKind.Null: case JsonValueKind.Undefined: value = ""; break;
                default: value = e.GetRawText(); break;
            }
        }
        internal static JSONNode From(JsonElement e) { return new JSONNode(e); }

        /// <summary>A missing member or item reads as an empty node, whose Value is "".</summary>
        public JSONNode this[string key] { get { JSONNode n; return members.TryGetValue(key, out n) ? n : new JSONNode(""); } }
        public JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(""); } }
        public string Value { get { return value ?? ""; } }
        public int Count { get { return items.Count + members.Count; } }
        public int AsInt { get { int i; int.TryParse(Value, out i); return i; } }
        public override string ToString() { return Value; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(string.IsNullOrWhiteSpace(text) ? "null" : text))
                return JSONNode.From(doc.RootElement.Clone());
        }
    }
}
