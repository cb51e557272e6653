// Replacement for SimpleJSON, built on System.Text.Json.Nodes: JSON.Parse gives a JSONNode tree that reads
// and writes in place. Reading a missing key gives an empty node; writing to it (As… setters, indexer
// assignment) creates the key, and the objects above it if needed.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>The tree of the text, or null when the text is not JSON.</summary>
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return null;
			JsonNode root;
			try
			{
				root = JsonNode.Parse(text, null, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
			}
			catch (JsonException)
			{
				return null;
			}
			return root == null ? null : new JSONNode(root, null, null, -1);
		}
	}

	public class JSONNode
	{
		JsonNode node;
		// Where this node sits, so a write can put a value there.
		readonly JSONNode parent;
		readonly string key;
		readonly int index;

		internal JSONNode(JsonNode node, JSONNode parent, string key, int index)
		{
			this.node = node;
			this.parent = parent;
			this.key = key;
			this.index = index;
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonObject obj = node as JsonObject;
				JsonNode child = null;
				if (obj != null)
					obj.TryGetPropertyValue(aKey, out child);
				return new JSONNode(child, this, aKey, -1);
			}
			set
			{
				AsObject()[aKey] = Detached(value);
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				JsonArray array = node as JsonArray;
				if (array != null && aIndex >= 0 && aIndex < array.Count)
					return new JSONNode(array[aIndex], this, null, aIndex);
				JsonObject obj = node as JsonObject;
				if (obj != null && aIndex >= 0 && aIndex < obj.Count)
					return new JSONNode(obj.GetAt(aIndex).Value, this, obj.GetAt(aIndex).Key, -1);
				return new JSONNode(null, this, null, aIndex);
			}
			set
			{
				JsonObject obj = node as JsonObject;
				if (obj != null && aIndex >= 0 && aIndex < obj.Count)
				{
					obj[obj.GetAt(aIndex).Key] = Detached(value);
					return;
				}
				JsonArray array = AsArray();
				if (aIndex >= 0 && aIndex < array.Count)
					array[aIndex] = Detached(value);
				else
					array.Add(Detached(value));
			}
		}

		public int Count
		{
			get
			{
				if (node is JsonObject)
					return ((JsonObject)node).Count;
				if (node is JsonArray)
					return ((JsonArray)node).Count;
				return 0;
			}
		}

		/// <summary>The text of a string, number or bool; null for anything else.</summary>
		public string Value
		{
			get
			{
				JsonValue v = node as JsonValue;
				if (v == null)
					return null;
				switch (v.GetValueKind())
				{
					case JsonValueKind.String:
						return v.GetValue<string>();
					case JsonValueKind.True:
						return "true";
					case JsonValueKind.False:
						return "false";
					case JsonValueKind.Number:
						return v.ToJsonString();
					default:
						return null;
				}
			}
			set
			{
				Put(value == null ? null : JsonValue.Create(value));
			}
		}

		public int AsInt
		{
			get
			{
				return (int)AsDouble;
			}
			set
			{
				Put(JsonValue.Create(value));
			}
		}

		public float AsFloat
		{
			get
			{
				return (float)AsDouble;
			}
			set
			{
				Put(JsonValue.Create(value));
			}
		}

		public double AsDouble
		{
			get
			{
				double d;
				if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return d;
				return 0;
			}
		}

		public bool AsBool
		{
			get
			{
				bool b;
				if (bool.TryParse(Value, out b))
					return b;
				return AsDouble != 0;
			}
			set
			{
				Put(JsonValue.Create(value));
			}
		}

		/// <summary>Takes the key out of this object and gives back its node, or null when absent.</summary>
		public JSONNode Remove(string aKey)
		{
			JsonObject obj = node as JsonObject;
			JsonNode child;
			if (obj == null || !obj.TryGetPropertyValue(aKey, out child))
				return null;
			obj.Remove(aKey);
			return new JSONNode(child, null, null, -1);
		}

		public override string ToString()
		{
			return node == null ? "null" : node.ToJsonString();
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONNode(s == null ? null : JsonValue.Create(s), null, null, -1);
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		static JsonNode Detached(JSONNode value)
		{
			if (value == null || value.node == null)
				return null;
			return value.node.Parent == null ? value.node : value.node.DeepClone();
		}

		// Sets this node's value where it sits, creating the keys above it as needed.
		void Put(JsonNode value)
		{
			node = value;
			if (parent == null)
				return;
			if (key != null)
				parent.AsObject()[key] = value;
			else
			{
				JsonArray array = parent.AsArray();
				if (index >= 0 && index < array.Count)
					array[index] = value;
				else
					array.Add(value);
			}
		}

		JsonObject AsObject()
		{
			if (!(node is JsonObject))
				Put(new JsonObject());
			return (JsonObject)node;
		}

		JsonArray AsArray()
		{
			if (!(node is JsonArray))
				Put(new JsonArray());
			return (JsonArray)node;
		}
	}
}
