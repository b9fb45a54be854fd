using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A player changed the look of the cannon (crgId) on the seat.
    /// </summary>
    public class MsgChangeGun : MsgBase
    {
        public int reason;
        public int userId;
        public int seatId;
        public int crgId;

        public MsgChangeGun(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            userId = Int(result, "userId");
            seatId = Int(result, "seatId");
            crgId = Int(result, "crgId");
        }
    }
}
