// Stand-in for the SimpleJSON library (not served on NuGet): parsing and reading hand on to
// System.Text.Json; a missing key reads as empty, as SimpleJSON's lazy nodes do.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return new JSONNode(JsonNode.Parse(text));
		}
	}

	public class JSONNode
	{
		private readonly JsonNode node;

		internal JSONNode(JsonNode node)
		{
			this.node = node;
		}

		public JSONNode this[string key]
		{
			get { return new JSONNode(node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null); }
		}

		public JSONNode this[int index]
		{
			get { return new JSONNode(node is JsonArray a && index < a.Count ? a[index] : null); }
		}

		public int Count
		{
			get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; }
		}

		public IEnumerable<string> Keys
		{
			get { return node is JsonObject o ? o.Select(p => p.Key).ToList() : new List<string>(); }
		}

		// An object, or an empty one for a missing key; null for any other value.
		public JSONNode AsObject
		{
			get { return node == null || node is JsonObject ? this : null; }
		}

		public string Value
		{
			get { return node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : string.Empty; }
		}

		public int AsInt
		{
			get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0; }
		}

		public float AsFloat
		{
			get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0; }
		}

		public override string ToString()
		{
			return node == null ? string.Empty : node.ToJsonString();
		}
	}
}
