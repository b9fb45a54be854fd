/*
 * Reads the reply code and the claimed items from the message's "result" object. items stays the
 * empty list set by its initializer when CommonItems returns null.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCorsairGetDailyReward : MsgBase
    {
        public int code;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();

        public MsgCorsairGetDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            // [{"itemId":101,"itemCount":5000}, ...]
            items = CommonItems(result, "items") ?? items;
        }
    }
}
