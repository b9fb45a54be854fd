/*
 * Reads the int reply code of a growth gift purchase from the message's "result" object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgGrowthGiftInfoBuy : MsgBase
    {
        public int code;

        public MsgGrowthGiftInfoBuy(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
