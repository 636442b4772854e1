// Stand-in for the UnityScript json class: building a JSON value and writing it out hand on to
// System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class json
{
	private static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	private readonly JsonNode node;

	private json(JsonNode node)
	{
		this.node = node;
	}

	public static json _object()
	{
		return new json(new JsonObject());
	}

	public static json _string(string value)
	{
		return new json(JsonValue.Create(value));
	}

	public static json _number(double value)
	{
		return new json(JsonValue.Create(value));
	}

	// A plain string is set as a JSON string.
	public void _set(string key, object value)
	{
		JsonNode child = value is json j ? j.node : JsonValue.Create((string)value);
		((JsonObject)node)[key] = child == null || child.Parent == null ? child : child.DeepClone();
	}

	public string stringify()
	{
		return node.ToJsonString(plain);
	}
}
