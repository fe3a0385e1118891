/*
 * A small JSON reader: parsing and the lookups by key and index are handed on to Newtonsoft.Json.
 * A missing key gives an empty node, whose Value is empty, and AsArray gives null for a node that
 * is not an array.
 */
using Newtonsoft.Json.Linq;

namespace Obsatia.SDK.Utils
{
    public class JSONNode
    {
        protected readonly JToken token;

        protected JSONNode(JToken token) => this.token = token;

        public static JSONNode Parse(string json) => new(JToken.Parse(json));

        public JSONNode this[string key] => new(token?[key]);

        public JSONNode this[int index] => new(token?[index]);

        public JSONArray AsArray => token is JArray ? new JSONArray(token) : null;

        public string Value => token is null ? "" : token.Type == JTokenType.String ? (string)token : token.ToString();
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JToken token) : base(token) { }

        public int Count => ((JArray)token).Count;
    }
}
