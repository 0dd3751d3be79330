// Stand-in for the SimpleJSON library: JSON.Parse and JSONNode as MainMenu.cs uses them; hands parsing to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>Entry point: parses JSON text into a JSONNode.</summary>
	public static class JSON
	{
		/// <summary>
		/// Parses the text. Never returns null: empty, null or malformed text (e.g. an error page
		/// from the server) gives a node with no value, whose children are also valueless and
		/// whose ToString() is "".
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON)) return JSONNode.Missing;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON))
				{
					return new JSONNode(doc.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return JSONNode.Missing;
			}
		}
	}

	/// <summary>One value of a parsed JSON document, or a placeholder for a value that is not there.</summary>
	public class JSONNode
	{
		internal static readonly JSONNode Missing = new JSONNode();

		readonly JsonElement m_Element;
		readonly bool m_HasValue;

		JSONNode()
		{
		}

		internal JSONNode(JsonElement element)
		{
			m_Element = element;
			m_HasValue = true;
		}

		/// <summary>Member of an object by key. A missing key, or a node that is not an object, gives a valueless node (never null).</summary>
		public JSONNode this[string aKey]
		{
			get
			{
				if (m_HasValue && aKey != null && m_Element.ValueKind == JsonValueKind.Object
					&& m_Element.TryGetProperty(aKey, out JsonElement child))
					return new JSONNode(child);
				return Missing;
			}
		}

		/// <summary>
		/// The node's JSON text as it appeared in the input: a string keeps its quotes ("\"abc\""),
		/// a number is its digits (42), null is "null". A valueless node gives "".
		/// </summary>
		public override string ToString()
		{
			return m_HasValue ? m_Element.GetRawText() : "";
		}
	}
}
