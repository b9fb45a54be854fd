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
            rewardA = Items(result["rewardA"] as JArray);
            rewardB = Items(result["rewardB"] as JArray);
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

        /// <summary>
        /// [{"itemId":..,"itemCount":..}, ...] as items; null when the list is absent.
        /// </summary>
        List<MsgCommonItem> Items(JArray arr)
        {
            if (arr == null)
                return null;
            List<MsgCommonItem> items = new List<MsgCommonItem>();
            for (int i = 0; i < arr.Count; i++)
            {
                JObject item = (JObject)arr[i];
                items.Add(new MsgCommonItem(Int(item, "itemId"), Long(item, "itemCount")));
            }
            return items;
        }
    }
}
