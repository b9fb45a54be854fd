/*
 * Reads the reply code and the reward list, which MsgJson.Gifts builds from "items". items has no
 * initializer, so it holds whatever Gifts returns.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Growth gift claim and its rewards.
    /// </summary>
    public class MsgGrowthGiftInfoGet : MsgBase
    {
        public int code;
        public List<MsgGiftItem> items;

        public MsgGrowthGiftInfoGet(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            items = MsgJson.Gifts(result, "items");
        }
    }
}
