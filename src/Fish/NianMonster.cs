using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The big Nian boss. bigNianStat: 0 none, 1 coming (ready), 2 fighting; the HP is the sum of
    /// the three stages. Also keeps the open days, the past rankings and the reward config.
    /// </summary>
    public class NianMonster
    {
        public static NianMonster inst = new NianMonster();

        public int bigNianStat;
        public bool bigNianOpen;
        public int bigNianVersion;
        public long bigNianHp;
        public int bigNianLeftTs;
        public List<long> stageHpInfo = new List<long>();
        public long totalHp;
        public long nextTime;
        public List<string> openDateList = new List<string>();
        public Dictionary<string, JArray> bigMonsterRanks = new Dictionary<string, JArray>();
        public List<string> ransKeyList = new List<string>();
        public JToken nianRewards;

        /// <summary>The "big_nian" game config: the rewards of the boss.</summary>
        public void InitNianRewards(JToken rewards)
        {
            nianRewards = rewards;
        }

        /// <summary>Forgets the fight when the game scene closes.</summary>
        public void Destory()
        {
            bigNianStat = 0;
            bigNianHp = 0;
            bigNianLeftTs = 0;
            totalHp = 0;
            stageHpInfo = new List<long>();
        }
    }
}
