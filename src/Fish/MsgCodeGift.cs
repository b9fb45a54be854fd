using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reply to a redeem code: code 0 with the gifts, 1 for a wrong code, other codes for a code
    /// already used.
    /// </summary>
    public class MsgCodeGift : MsgBase
    {
        public int code;
        public List<MsgGiftItem> giftItems = new List<MsgGiftItem>();

        public MsgCodeGift(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            // [{"name":"user:chip","count":1000}, ...]
            giftItems = GiftItems(result, "giftItems") ?? giftItems;
        }
    }
}
