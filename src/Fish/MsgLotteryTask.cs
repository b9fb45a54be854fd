/*
 * Parses a lottery task reply with the same fields as MsgLotteryReward. The difference is that the
 * Reward object is built only when 'result' contains 'reward'.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;

    public class MsgLotteryTask : MsgBase
    {
        public int gameId;
        public int reason;
        public MsgLotteryTask.Reward reward;
        public int seatId;
        public int userId;

        public MsgLotteryTask(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.gameId = base.Int(jobj, "gameId", 0);
            this.userId = base.Int(jobj, "userId", 0);
            this.seatId = base.Int(jobj, "seatId", 0);
            this.reason = base.Int(jobj, "reason", 0);
            // Without 'reward', the reward field stays null, so callers must test it before
            // reading level or prize.
            if (jobj["reward"] != null)
            {
                JObject jobj1 = (JObject) jobj.GetValue("reward");
                this.reward = new MsgLotteryTask.Reward {
                    level = base.Int(jobj1, "level", 0),
                    prize = base.String(jobj1, "prize", "")
                };
            }
        }

        public class Reward
        {
            public int level;
            public string prize;
        }
    }
}
