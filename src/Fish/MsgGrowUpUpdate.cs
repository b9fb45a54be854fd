using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Growth fund state: unlocked (1) or not, and the reward tables for gun levels and the fund.
    /// reason is the text shown on failure.
    /// </summary>
    public class MsgGrowUpUpdate : MsgBase
    {
        public int code;
        public string reason;
        public int isUnlock;
        public JArray gunUpReward;
        public JArray growUpFundReward;

        public MsgGrowUpUpdate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            reason = String(result, "reason");
            isUnlock = Int(result, "isUnlock");
            gunUpReward = result?.GetValue("gunUpReward") as JArray;
            growUpFundReward = result?.GetValue("growUpFundReward") as JArray;
        }
    }
}
