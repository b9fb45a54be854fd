/*
 * Reads the reply code and the gift list, which MsgJson.Gifts builds from "giftItems". giftItems
 * has no initializer, so it holds whatever Gifts returns.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reward for a completed share.
    /// </summary>
    public class MsgGetShareReward : MsgBase
    {
        public int code;
        public List<MsgGiftItem> giftItems;

        public MsgGetShareReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            giftItems = MsgJson.Gifts(result, "giftItems");
        }
    }
}
