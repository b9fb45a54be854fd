using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat got a drill from the drill fish fishId.
    /// </summary>
    public class MsgDrillGet : MsgBase
    {
        public int userId;
        public int seatId;
        public int fishId;

        public MsgDrillGet(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
        }
    }
}
