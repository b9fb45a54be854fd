using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Growth fund claim: the claimed rewards and the refreshed reward tables. reason is a string
    /// key for Config.Str.
    /// </summary>
    public class MsgGrowUpReward : MsgBase
    {
        public class Reward
        {
            public string name;
            public int count;
        }

        public int code;
        public string reason;
        public JArray gunUpReward;
        public JArray growUpFundReward;
        public List<Reward> rewardList;

        public MsgGrowUpReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            reason = String(result, "reason");
            gunUpReward = result?.GetValue("gunUpReward") as JArray;
            growUpFundReward = result?.GetValue("growUpFundReward") as JArray;
            rewardList = MsgJson.Get<List<Reward>>(result, "rewardList");
        }
    }
}
