using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCorsairGetDailyReward : MsgBase
    {
        public int code;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();

        public MsgCorsairGetDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            // [{"itemId":101,"itemCount":5000}, ...]
            JArray arr = result["items"] as JArray;
            if (arr != null)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    JObject item = (JObject)arr[i];
                    items.Add(new MsgCommonItem(Int(item, "itemId"), Long(item, "itemCount")));
                }
            }
        }
    }
}
