/*
 * Parses one advanced-ball drop from the reply's result object through MsgBase's readers. Numbers
 * default to 0 when missing, and whole-number fields drop any fraction.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// One advanced ball dropped. rewardA and rewardB stay null when that ball gave nothing;
    /// ball C carries its own path, start, end and chip reward.
    /// </summary>
    public class MsgBallinkoProReward : MsgBase
    {
        public int code;
        public int ballNum;
        public long chipNum;
        public long totalChip;
        public int startPos;
        public int endPos;
        public List<MsgCommonItem> rewardA;
        public List<MsgCommonItem> rewardB;
        public List<int> ballCPath = new List<int>();
        public long ballCReward;
        public int ballCStart;
        public int ballCEnd;

        public MsgBallinkoProReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            ballNum = Int(result, "ballNum");
            chipNum = Long(result, "chipNum");
            totalChip = Long(result, "totalChip");
            startPos = Int(result, "startPos");
            endPos = Int(result, "endPos");
            // CommonItems returns null for a missing field but an empty list for an empty array,
            // so null and empty mean different things here.
            rewardA = CommonItems(result, "rewardA");
            rewardB = CommonItems(result, "rewardB");
            // ballCPath is never null: a missing path leaves it empty, and otherwise the steps
            // keep the reply's order.
            JArray path = result["ballCPath"] as JArray;
            if (path != null)
            {
                for (int i = 0; i < path.Count; i++)
                {
                    ballCPath.Add((int)path[i]);
                }
            }
            ballCReward = Long(result, "ballCReward");
            ballCStart = Int(result, "ballCStart");
            ballCEnd = Int(result, "ballCEnd");
        }
    }
}
