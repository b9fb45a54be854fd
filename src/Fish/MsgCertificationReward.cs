/*
 * Reads the certification or phone-binding reward reply into its action, code and gift list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reward for real-name certification or phone binding; action tells which.
    /// </summary>
    public class MsgCertificationReward : MsgBase
    {
        public string action;
        public int code;
        /// <summary>
        /// Starts as an empty list; the ?? below keeps it when GiftItems returns null, so readers
        /// never see null here.
        /// </summary>
        public List<MsgGiftItem> giftItems = new List<MsgGiftItem>();

        public MsgCertificationReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            action = String(result, "action");
            code = Int(result, "code");
            // [{"name":"user:chip","count":1000}, ...]
            giftItems = GiftItems(result, "giftItems") ?? giftItems;
        }
    }
}
