// Stand-in for the SimpleJSON library, which no registry serves: JSONNode.Parse hands the text on
// to System.Text.Json. Malformed JSON throws; an empty text gives an empty node.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		JsonNode node;

		public static JSONNode Parse(string aJSON)
		{
			return new JSONNode { node = aJSON == string.Empty ? new JsonObject() : JsonNode.Parse(aJSON) };
		}

		public override string ToString()
		{
			return node == null ? "null" : node.ToJsonString();
		}
	}
}
