/*
 * Turns a mail claim reply into MsgGiftItem entries, one per property of the optional 'rewards'
 * object, in object order. Chips and diamonds get the fixed item ids 0x65 and 0x66. Other keys
 * carry their id after ':1'. Each amount is clamped to int range before it is passed on as a long.
 * Without 'rewards', msgGiftItems stays an empty list rather than null.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgMailReceive : MsgBase
    {
        public int code;
        public string action;
        public List<MsgGiftItem> msgGiftItems;

        public MsgMailReceive(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.action = base.String(jobj, "action", "");
            this.code = base.Int(jobj, "code", 0);
            this.msgGiftItems = new List<MsgGiftItem>();
            if (jobj["rewards"] != null)
            {
                JObject jobj1 = (JObject) jobj.GetValue("rewards");
                int itemId = 0;
                // The using block disposes the enumerator when the loop ends or throws.
                using (IEnumerator<KeyValuePair<string, JToken>> enumerator = jobj1.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<string, JToken> current = enumerator.Current;
                        string str = current.Key;
                        if (str.Equals("user:chip"))
                        {
                            itemId = 0x65;
                        }
                        else if (str.Equals("user:diamond"))
                        {
                            itemId = 0x66;
                        }
                        else
                        {
                            // Any key other than the two named ones must contain ':1' followed by
                            // an integer. Otherwise the index or the parse throws, and the
                            // constructor fails.
                            itemId = int.Parse(str.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                        }
                        // The explicit long conversion throws if the token is not numeric.
                        long num3 = (long) current.Value;
                        int count = 0;
                        // Amounts at or above int.MaxValue become int.MaxValue; for example,
                        // 3000000000 becomes 2147483647. Negative values pass through the cast
                        // unchanged.
                        if (num3 >= 0x7fffffffL)
                        {
                            count = 0x7fffffff;
                        }
                        else
                        {
                            count = (int) num3;
                        }
                        MsgGiftItem item = new MsgGiftItem(itemId, (long) count);
                        this.msgGiftItems.Add(item);
                    }
                }
            }
        }
    }
}
