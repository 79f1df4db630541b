// Stand-in for the SimpleJSON parser: hands the parsing on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonNode node;
		internal JSONNode(JsonNode node) { this.node = node; }

		public JSONNode this[string key] { get { return new JSONNode(node is JsonObject ? node[key] : null); } }
		public JSONNode this[int index]
		{
			get
			{
				JsonArray array = node as JsonArray;
				return new JSONNode(array != null && index < array.Count ? array[index] : null);
			}
		}

		public override string ToString() { return node == null ? "" : node.ToJsonString(); }

		public static explicit operator string(JSONNode d)
		{
			if (d.node == null) return null;
			JsonValue value = d.node as JsonValue;
			string s;
			return value != null && value.TryGetValue(out s) ? s : d.node.ToJsonString();
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			try { return new JSONNode(JsonNode.Parse(aJSON)); }
			catch (JsonException) { return new JSONNode(null); }
		}
	}
}
