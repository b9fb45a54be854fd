using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The pearl event's bankrupt discount gift: open or not, seconds left and the gift entries.
    /// </summary>
    public class MsgPearlBankruptGift : MsgBase
    {
        public bool isOpen;
        public int countdown;
        public JArray giftList;

        public MsgPearlBankruptGift(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            isOpen = Bool(result, "isOpen");
            countdown = Int(result, "countdown");
            giftList = result?.GetValue("giftList") as JArray;
        }
    }
}
