using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The pirate map item (3559) count from fish: how many are held and in total, the fish that
    /// gave one, and whether to show a tip or the item was just got.
    /// </summary>
    public class MsgCorsairNotifyItem : MsgBase
    {
        public int itemCount;
        public int itemTotalCount;
        public int fishId;
        public bool isShowTip;
        public bool isGetReward;

        public MsgCorsairNotifyItem(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            itemCount = Int(result, "itemCount");
            itemTotalCount = Int(result, "itemTotalCount");
            fishId = Int(result, "fishId");
            isShowTip = Bool(result, "isShowTip");
            isGetReward = Bool(result, "isGetReward");
        }
    }
}
