using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Readers for the shapes several replies share: plain collections and data objects whose keys
    /// are their field names, reward lists [{"name":"item:13104","count":5}] and the artifact
    /// addition {"itemId":"item:13555","ratio":10}.
    /// </summary>
    static class MsgJson
    {
        static JToken Token(JObject obj, string key)
        {
            JToken token = obj?.GetValue(key);
            return token == null || token.Type == JTokenType.Null ? null : token;
        }

        /// <summary>
        /// The value converted to T, or a new T when the key is missing.
        /// </summary>
        public static T Get<T>(JObject obj, string key) where T : new()
        {
            JToken token = Token(obj, key);
            return token == null ? new T() : token.ToObject<T>();
        }

        /// <summary>
        /// The value converted to T, or null when the key is missing.
        /// </summary>
        public static T Find<T>(JObject obj, string key) where T : class
        {
            JToken token = Token(obj, key);
            return token == null ? null : token.ToObject<T>();
        }

        /// <summary>
        /// A reward list as client gifts; each gift registers its property event.
        /// </summary>
        public static List<MsgGiftItem> Gifts(JObject obj, string key)
        {
            var gifts = new List<MsgGiftItem>();
            if (Token(obj, key) is JArray arr)
            {
                foreach (JToken r in arr)
                    gifts.Add(new MsgGiftItem(Config.GetItemId((string)r["name"]), (long?)r["count"] ?? 0));
            }
            return gifts;
        }

        /// <summary>
        /// A reward list as item id and count pairs.
        /// </summary>
        public static List<MsgCommonItem> Items(JToken token)
        {
            var items = new List<MsgCommonItem>();
            if (token is JArray arr)
            {
                foreach (JToken r in arr)
                    items.Add(Item(r));
            }
            return items;
        }

        /// <summary>
        /// The reward lists of the fish a skill or a boss round took, by fish id.
        /// </summary>
        public static Dictionary<int, List<MsgCommonItem>> ItemsByFish(JToken token)
        {
            var fishes = new Dictionary<int, List<MsgCommonItem>>();
            if (token is JObject obj)
            {
                foreach (var fish in obj)
                    fishes[int.Parse(fish.Key)] = Items(fish.Value);
            }
            return fishes;
        }

        public static MsgCommonItem Item(JToken r)
        {
            if (r == null || r.Type != JTokenType.Object)
                return null;
            return new MsgCommonItem(Config.GetItemId((string)r["name"]), (long?)r["count"] ?? 0);
        }

        /// <summary>
        /// Null unless the object names an item.
        /// </summary>
        public static MsgArtifactAddition Addition(JObject obj, string key)
        {
            JObject a = Token(obj, key) as JObject;
            if (a == null || a["itemId"] == null)
                return null;
            var addition = new MsgArtifactAddition();
            addition.itemId = Config.GetItemId((string)a["itemId"]);
            addition.ratio = (int?)a["ratio"] ?? 0;
            return addition;
        }
    }
}
