using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Eggs bought for the anniversary lottery: the egg count now and the rewards
    /// ({"itemId": count}).
    /// </summary>
    public class MsgSecondAnniversaryLotteryBuyEgg : MsgBase
    {
        public class Res
        {
            public int eggCount;
            public Dictionary<int, int> rewards = new Dictionary<int, int>();
        }

        public int code;
        public Res res;

        public MsgSecondAnniversaryLotteryBuyEgg(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            res = MsgJson.Get<Res>(result, "res");
        }
    }
}
