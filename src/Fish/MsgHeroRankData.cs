/*
 * Hands the "res" object under the message's "result" to MsgJson.Get, which fills Res and its
 * nested Rank and Reward lists in one call.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The single-damage ranking of today and yesterday; the reward of rank i is
    /// everydaySuperRewardForClientShow[i].
    /// </summary>
    public class MsgHeroRankData : MsgBase
    {
        public class Rank
        {
            public string un;
            public long score;
        }

        public class Reward
        {
            public string name;
            public int count;
        }

        /// <summary>
        /// Res gathers the timestamp, the player's own rank and score, and the three lists read
        /// from "res".
        /// </summary>
        public class Res
        {
            public long nowTs;
            public int ownRank;
            public long ownScore;
            public List<Rank> nowRanks = new List<Rank>();
            public List<Rank> ysRanks = new List<Rank>();
            public List<Reward> everydaySuperRewardForClientShow = new List<Reward>();
        }

        /// <summary>
        /// res has no initializer and holds whatever MsgJson.Get returns.
        /// </summary>
        public Res res;

        public MsgHeroRankData(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            res = MsgJson.Get<Res>(result, "res");
        }
    }
}
