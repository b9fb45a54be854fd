using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Result of claiming a free gift package; the rewards come in "rwd" as in the new store.
    /// </summary>
    public class MsgGiftStoreReward : MsgBase
    {
        public int code;
        public List<MsgGiftItem> rewards;

        public MsgGiftStoreReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            rewards = MsgJson.Gifts(result, "rwd");
        }
    }
}
