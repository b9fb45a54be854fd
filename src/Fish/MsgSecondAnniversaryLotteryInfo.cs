/*
 * Reads "activity_info" from the message's "result" object through MsgJson.Get into a string-keyed
 * dictionary of ActivityInfo. Each ActivityInfo carries its start and end times, a string-to-int
 * counter map and a list of RewardInfo, and each RewardInfo pairs points with its RewardItem list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The anniversary lottery: its dates, draw counters and the reward table, under
    /// activity_info["activity_info"] as the reply nests it.
    /// </summary>
    public class MsgSecondAnniversaryLotteryInfo : MsgBase
    {
        public class RewardItem
        {
            public string name;
            public int count;
        }

        public class RewardInfo
        {
            public int points;
            public List<RewardItem> item = new List<RewardItem>();
        }

        public class ActivityInfo
        {
            public long start_time;
            public long end_time;
            public Dictionary<string, int> lottery_count_info = new Dictionary<string, int>();
            public List<RewardInfo> lottery_rewards_info = new List<RewardInfo>();
        }

        /// <summary>
        /// activity_info has no initializer, so it holds whatever MsgJson.Get returns.
        /// </summary>
        public Dictionary<string, ActivityInfo> activity_info;

        public MsgSecondAnniversaryLotteryInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            activity_info = MsgJson.Get<Dictionary<string, ActivityInfo>>(result, "activity_info");
        }
    }
}
