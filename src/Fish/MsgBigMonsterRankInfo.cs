using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Past big Nian kill rankings: "bigMonsterRanks" is an object of rank lists keyed by event;
    /// the rows are kept as sent and _bigMonsterRanksKey lists the keys.
    /// </summary>
    public class MsgBigMonsterRankInfo : MsgBase
    {
        public Dictionary<string, JArray> bigMonsterRanks = new Dictionary<string, JArray>();
        public List<string> _bigMonsterRanksKey = new List<string>();

        public MsgBigMonsterRankInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            JObject ranks = result["bigMonsterRanks"] as JObject;
            if (ranks != null)
            {
                foreach (KeyValuePair<string, JToken> kv in ranks)
                {
                    bigMonsterRanks[kv.Key] = kv.Value as JArray;
                    _bigMonsterRanksKey.Add(kv.Key);
                }
            }
        }
    }
}
