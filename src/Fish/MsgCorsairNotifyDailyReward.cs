using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The pirate map's daily reward: uses today and in total, whether it was taken, the seconds
    /// until it resets and the reward items.
    /// </summary>
    public class MsgCorsairNotifyDailyReward : MsgBase
    {
        public int dayUseCount;
        public int totalCount;
        public bool recvFlag;
        public int leftSeconds;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();

        public MsgCorsairNotifyDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            dayUseCount = Int(result, "dayUseCount");
            totalCount = Int(result, "totalCount");
            recvFlag = Bool(result, "recvFlag");
            leftSeconds = Int(result, "leftSeconds");
            // [{"itemId":101,"itemCount":5000}, ...]
            items = CommonItems(result, "items") ?? items;
        }
    }
}
