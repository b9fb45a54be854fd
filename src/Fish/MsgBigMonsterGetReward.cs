/*
 * Reads the reply code, the user id and the reward list from the message's "result" object.
 * rewards keeps its empty initial list when GiftItems returns null.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBigMonsterGetReward : MsgBase
    {
        public int code;
        public int userId;
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();

        public MsgBigMonsterGetReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            userId = Int(result, "userId");
            // [{"name":"user:chip","count":1000}, ...]
            rewards = GiftItems(result, "rewards") ?? rewards;
        }
    }
}
