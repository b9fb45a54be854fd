using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A daily activity box claimed: its level (1-5), the claimed box numbers, the gifts and the
    /// position id the big reward view uses.
    /// </summary>
    public class MsgDailyTaskReward : MsgBase
    {
        public int rewardLevel;
        public int position_id;
        public List<int> gotReward = new List<int>();
        public List<MsgGiftItem> gifts = new List<MsgGiftItem>();

        public MsgDailyTaskReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            rewardLevel = Int(result, "rewardLevel");
            position_id = Int(result, "position_id");
            JArray got = result["gotReward"] as JArray;
            if (got != null)
            {
                for (int i = 0; i < got.Count; i++)
                {
                    gotReward.Add((int)got[i]);
                }
            }
            // [{"name":"user:chip","count":1000}, ...]
            gifts = GiftItems(result, "gifts") ?? gifts;
        }
    }
}
