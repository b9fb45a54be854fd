using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Big Nian state sent on entering a table: current HP, seconds left, whether the event is
    /// open, its stage (0 none, 1 ready, 2 running), version and the HP of each stage.
    /// </summary>
    public class MsgBigMonsterTableInfo : MsgBase
    {
        public long bigNianHp;
        public int bigNianLeftTs;
        public bool bigNianOpen;
        public int bigNianStat;
        public int bigNianVersion;
        public List<long> stageHpInfo = new List<long>();

        public MsgBigMonsterTableInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            bigNianHp = Long(result, "bigNianHp");
            bigNianLeftTs = Int(result, "bigNianLeftTs");
            bigNianOpen = Bool(result, "bigNianOpen");
            bigNianStat = Int(result, "bigNianStat");
            bigNianVersion = Int(result, "bigNianVersion");
            JArray stages = result["stageHpInfo"] as JArray;
            if (stages != null)
            {
                for (int i = 0; i < stages.Count; i++)
                {
                    stageHpInfo.Add((long)stages[i]);
                }
            }
        }
    }
}
