/*
 * Reads the two remaining counts from the buy reply's result; each is 0 when missing or null.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBallinkoProBuyResult : MsgBase
    {
        public int remain_count;
        public int remain_buy_count;

        public MsgBallinkoProBuyResult(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            remain_count = Int(result, "remain_count");
            remain_buy_count = Int(result, "remain_buy_count");
        }
    }
}
