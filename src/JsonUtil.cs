/*
 * Wraps a System.Text.Json node so callers can build objects key by key and read typed values
 * back. Implicit conversions turn bools, numbers, strings and colours into nodes for the setter. A
 * colour is stored as an object with r, g, b and a keys. Arrays go to text and back through the
 * two static methods.
 */
using UnityEngine;
using System.Linq;
using System.Text.Json.Nodes;

/// <summary>
/// A JSON value: an object whose keys take bools, numbers, strings, colours and other objects.
/// </summary>
public class JsonUtil
{
	JsonNode node;

	public JsonUtil ()
	{
		node = new JsonObject ();
	}

	JsonUtil (JsonNode node)
	{
		this.node = node;
	}

	public JsonUtil this [string key] {
		set {
			node [key] = value == null ? null : value.node;
		}
	}

	public bool ToBoolean (string key)
	{
		// A missing key or JSON null reads as false here, 0 below, or null for strings, rather
		// than throwing.
		return node [key] != null && node [key].GetValue<bool> ();
	}

	public int ToInt (string key)
	{
		return node [key] == null ? 0 : node [key].GetValue<int> ();
	}

	public float ToFloat (string key)
	{
		return node [key] == null ? 0f : node [key].GetValue<float> ();
	}

	public string ToString (string key)
	{
		return node [key] == null ? null : node [key].GetValue<string> ();
	}

	public JsonUtil ToJSON (string key)
	{
		return new JsonUtil (node [key]);
	}

	public static implicit operator JsonUtil (bool value)
	{
		return new JsonUtil (JsonValue.Create (value));
	}

	public static implicit operator JsonUtil (int value)
	{
		return new JsonUtil (JsonValue.Create (value));
	}

	public static implicit operator JsonUtil (float value)
	{
		return new JsonUtil (JsonValue.Create (value));
	}

	public static implicit operator JsonUtil (string value)
	{
		return new JsonUtil (JsonValue.Create (value));
	}

	public static implicit operator JsonUtil (Color c)
	{
		JsonUtil json = new JsonUtil ();
		json ["r"] = c.r;
		json ["g"] = c.g;
		json ["b"] = c.b;
		json ["a"] = c.a;
		return json;
	}

	public static explicit operator Color (JsonUtil json)
	{
		// Missing channels read as 0, so {"r":1} gives (1, 0, 0, 0).
		return new Color (json.ToFloat ("r"), json.ToFloat ("g"), json.ToFloat ("b"), json.ToFloat ("a"));
	}

	/// <summary>
	/// The JSON text of an array of these objects.
	/// </summary>
	public static string ToJsonArray (JsonUtil[] items)
	{
		// Each node is cloned because a node can belong to only one parent, and these may already
		// sit in another tree.
		return new JsonArray (items.Select (i => i.node.DeepClone ()).ToArray ()).ToJsonString ();
	}

	/// <summary>
	/// The objects of a JSON array's text; none for empty text.
	/// </summary>
	public static JsonUtil[] FromJsonArray (string text)
	{
		if (string.IsNullOrEmpty (text)) {
			return new JsonUtil[0];
		}
		return JsonNode.Parse (text).AsArray ().Select (n => new JsonUtil (n)).ToArray ();
	}
}
