/*
 * Fills each of three fields with one MsgJson.Get call on the message's "result" object. The
 * fields are the player's own row, the list of ranked rows, and the nested reward lists with one
 * inner list per rank band.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The hunt-shark hero ranking: the player's own rank and score, the ranked players and the
    /// reward groups shown per rank band.
    /// </summary>
    public class MsgSeckillingRank : MsgBase
    {
        public class MyselfClass
        {
            public int rank;
            public long score;
        }

        public class DetailClass
        {
            public string name;
            public string headUrl;
            public int vip;
            public long rankValue;
        }

        /// <summary>
        /// A ranked row: its rank and a DetailClass that starts as a fresh instance, not null.
        /// </summary>
        public class RankDataClass
        {
            public int rank;
            public DetailClass detail = new DetailClass();
        }

        public class RankRewardClass
        {
            public string name;
            public int count;
        }

        /// <summary>
        /// The three fields have no initializers and hold whatever MsgJson.Get returns.
        /// </summary>
        public MyselfClass myself;
        public List<RankDataClass> rankDatas;
        public List<List<RankRewardClass>> rankRewardForClientShow;

        public MsgSeckillingRank(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            myself = MsgJson.Get<MyselfClass>(result, "myself");
            rankDatas = MsgJson.Get<List<RankDataClass>>(result, "rankDatas");
            rankRewardForClientShow = MsgJson.Get<List<List<RankRewardClass>>>(result, "rankRewardForClientShow");
        }
    }
}
