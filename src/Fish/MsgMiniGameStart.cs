using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat started a mini game with the card cardId.
    /// </summary>
    public class MsgMiniGameStart : MsgBase
    {
        public int seatId;
        public int cardId;
        public int reason;

        public MsgMiniGameStart(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            cardId = Int(result, "cardId");
            reason = Int(result, "reason");
        }
    }
}
