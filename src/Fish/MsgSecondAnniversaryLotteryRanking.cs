/*
 * Reads "rankInfo" from the message's "result" object through MsgJson.Get into a string-keyed
 * dictionary of RankInfo. Each RankInfo holds a string-keyed map of MyRankInfo and a list of
 * RankData rows.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The anniversary lottery ranking, nested as rankInfo["rankInfo"] with the player's own row
    /// under my_rank_info["my_rank_info"]; rank_reward is {"name","count"}.
    /// </summary>
    public class MsgSecondAnniversaryLotteryRanking : MsgBase
    {
        public class MyRankInfo
        {
            public int rank;
            public long rank_score;
            /// <summary>
            /// rank_reward is kept as a raw JObject rather than a typed class, so readers pick its
            /// keys themselves. It starts as an empty object.
            /// </summary>
            public JObject rank_reward = new JObject();
        }

        public class RankData
        {
            public int rank;
            public string head_url;
            public string user_name;
            public int vip_level;
            public long rank_score;
            public JObject rank_reward = new JObject();
        }

        public class RankInfo
        {
            public Dictionary<string, MyRankInfo> my_rank_info = new Dictionary<string, MyRankInfo>();
            public List<RankData> rank_info = new List<RankData>();
        }

        /// <summary>
        /// rankInfo has no initializer, so it holds whatever MsgJson.Get returns.
        /// </summary>
        public Dictionary<string, RankInfo> rankInfo;

        public MsgSecondAnniversaryLotteryRanking(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            rankInfo = MsgJson.Get<Dictionary<string, RankInfo>>(result, "rankInfo");
        }
    }
}
