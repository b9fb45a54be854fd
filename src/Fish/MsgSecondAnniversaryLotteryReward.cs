using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A lottery draw result: 0 done, -1 the event is over, -2 not open yet.
    /// </summary>
    public class MsgSecondAnniversaryLotteryReward : MsgBase
    {
        public int res_code;

        public MsgSecondAnniversaryLotteryReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            res_code = Int(result, "res_code");
        }
    }
}
