/*
 * A shared base for server replies that gives derived messages tolerant readers over a Newtonsoft
 * JObject. Every reader goes through Get, which treats a null object, a missing key and a JSON
 * null alike, so each typed reader falls back to its default in all three cases. The constructors
 * do nothing, and derived classes pick the result object out of the reply themselves.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Base of the server messages. A message is built from the whole reply
    /// {"cmd":C,"result":{...}}; the readers take a field of an object and give the default when
    /// the field is missing or null.
    /// </summary>
    public class MsgBase
    {
        public MsgBase()
        {
        }

        public MsgBase(JObject obj)
        {
        }

        static JToken Get(JObject obj, string key)
        {
            if (obj == null)
                return null;
            JToken token = obj.GetValue(key);
            // JSON null counts as missing, so {"code":null} reads like a reply with no code.
            return token == null || token.Type == JTokenType.Null ? null : token;
        }

        /// <summary>
        /// A list field [{"itemId":..,"itemCount":..}, ...] as items; null when the field is missing.
        /// </summary>
        public List<MsgCommonItem> CommonItems(JObject obj, string key)
        {
            if (!(Get(obj, key) is JArray arr))
                return null;
            // An empty array gives an empty list, not null.
            List<MsgCommonItem> items = new List<MsgCommonItem>();
            foreach (JObject item in arr)
                items.Add(new MsgCommonItem(Int(item, "itemId"), Long(item, "itemCount")));
            return items;
        }

        /// <summary>
        /// A list field [{"name":"user:chip","count":..}, ...] as gift items; null when the field
        /// is missing.
        /// </summary>
        public List<MsgGiftItem> GiftItems(JObject obj, string key)
        {
            if (!(Get(obj, key) is JArray arr))
                return null;
            List<MsgGiftItem> items = new List<MsgGiftItem>();
            foreach (JObject item in arr)
                items.Add(new MsgGiftItem(Config.GetItemId(String(item, "name")), Long(item, "count")));
            return items;
        }

        public int Int(JObject obj, string key)
        {
            return Int(obj, key, 0);
        }

        public int Int(JObject obj, string key, int def)
        {
            JToken token = Get(obj, key);
            // The value is read as a double and then cast, so fractions are cut toward zero: 2.7
            // gives 2 and -2.7 gives -2.
            return token == null ? def : (int)token.ToObject<double>();
        }

        public long Long(JObject obj, string key)
        {
            return Long(obj, key, 0);
        }

        public long Long(JObject obj, string key, long def)
        {
            JToken token = Get(obj, key);
            // Like Int, this cuts the fraction, so 1500.9 gives 1500.
            return token == null ? def : (long)token.ToObject<double>();
        }

        public float Float(JObject obj, string key)
        {
            return Float(obj, key, 0f);
        }

        public float Float(JObject obj, string key, float def)
        {
            JToken token = Get(obj, key);
            return token == null ? def : token.ToObject<float>();
        }

        /// <summary>
        /// The default is an int, widened to double on return.
        /// </summary>
        public double Double(JObject obj, string key, int def)
        {
            JToken token = Get(obj, key);
            return token == null ? def : token.ToObject<double>();
        }

        public bool Bool(JObject obj, string key)
        {
            return Bool(obj, key, false);
        }

        public bool Bool(JObject obj, string key, bool def)
        {
            JToken token = Get(obj, key);
            if (token == null)
                return def;
            if (token.Type == JTokenType.Boolean)
                return (bool)token;
            // A number counts as true when it is non-zero: 0 and 0.0 give false, and 3 gives true.
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return token.ToObject<double>() != 0;
            // Any other token is parsed as text, so "True" or "false" work, and text that is not a
            // boolean returns def.
            return bool.TryParse(token.ToString(), out bool b) ? b : def;
        }

        public string String(JObject obj, string key)
        {
            return String(obj, key, "");
        }

        public string String(JObject obj, string key, string def)
        {
            JToken token = Get(obj, key);
            // A string token comes back as its value and any other token as its JSON text, so the
            // number 12 reads "12".
            return token == null ? def : token.ToString();
        }
    }
}
