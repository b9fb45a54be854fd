using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The big Nian monster starts: the HP of each of its stages and the seconds it stays.
    /// </summary>
    public class MsgBigMonsterStart : MsgBase
    {
        public int leftTs;
        public List<long> stageHpInfo = new List<long>();

        public MsgBigMonsterStart(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            leftTs = Int(result, "leftTs");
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
