using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// When the big Nian event runs: its first and last date and the days it opens.
    /// </summary>
    public class MsgBigMonsterInfo : MsgBase
    {
        public int code;
        public string startDate;
        public string endDate;
        public List<string> dayList = new List<string>();

        public MsgBigMonsterInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            startDate = String(result, "startDate");
            endDate = String(result, "endDate");
            JArray days = result["dayList"] as JArray;
            if (days != null)
            {
                for (int i = 0; i < days.Count; i++)
                {
                    dayList.Add(days[i].ToString());
                }
            }
        }
    }
}
