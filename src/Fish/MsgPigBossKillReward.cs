using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The golden pig was killed: the slot symbols, their scores, the doubling and the chip won.
    /// </summary>
    public class MsgPigBossKillReward : MsgBase
    {
        public int code;
        public int seatId;
        public List<int> lotteryList;
        public List<int> lotteryScore;
        public int scoreDouble;
        public long rewardChip;

        public MsgPigBossKillReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            seatId = Int(result, "seatId");
            lotteryList = MsgJson.Get<List<int>>(result, "lotteryList");
            lotteryScore = MsgJson.Get<List<int>>(result, "lotteryScore");
            scoreDouble = Int(result, "scoreDouble");
            rewardChip = Long(result, "rewardChip");
        }
    }
}
