/*
 * Parses a lottery reward reply: the game, user, seat and reason from 'result', plus a Reward
 * holding the level and the prize text.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;

    public class MsgLotteryReward : MsgBase
    {
        public int gameId;
        public int reason;
        public MsgLotteryReward.Reward reward;
        public int seatId;
        public int userId;

        public MsgLotteryReward(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.gameId = base.Int(jobj, "gameId", 0);
            this.userId = base.Int(jobj, "userId", 0);
            this.seatId = base.Int(jobj, "seatId", 0);
            this.reason = base.Int(jobj, "reason", 0);
            JObject jobj1 = (JObject) jobj.GetValue("reward");
            // Unlike MsgLotteryTask, this always creates reward, so the field is never null after
            // construction. The 'reward' object is read without a presence check.
            this.reward = new MsgLotteryReward.Reward();
            this.reward.level = base.Int(jobj1, "level", 0);
            this.reward.prize = base.String(jobj1, "prize", "");
        }

        public class Reward
        {
            public int level;
            public string prize;
        }
    }
}
