using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Monthly check-in state: today's day of the month, whether today is checked in, the days
    /// checked in this month and the reward of the next check-in.
    /// </summary>
    public class MsgSiginUpdate : MsgBase
    {
        public int code;
        public int today;
        public bool checkedToday;
        public int count;
        public List<int> days = new List<int>();
        public List<MsgGiftItem> nextRewards = new List<MsgGiftItem>();

        public MsgSiginUpdate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            today = Int(result, "today");
            checkedToday = Int(result, "checkedToday") != 0;
            count = Int(result, "count");
            if (result["days"] is JArray arr)
                foreach (JToken d in arr)
                    days.Add((int)d);
            nextRewards = Rewards(result["nextRewards"] as JArray);
        }

        /// <summary>[{"name":"user:chip","count":1000}, ...] as gift items to show (no wallet change).</summary>
        public static List<MsgGiftItem> Rewards(JArray arr)
        {
            var items = new List<MsgGiftItem>();
            if (arr != null)
                foreach (JObject r in arr)
                    items.Add(new MsgGiftItem(Config.GetItemId((string)r["name"]), (long?)r["count"] ?? 0, 0));
            return items;
        }
    }
}
