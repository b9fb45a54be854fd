using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat won the hammer from the fish fishId.
    /// </summary>
    public class MsgHammerGet : MsgBase
    {
        public int seatId;
        public int fishId;

        public MsgHammerGet(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
        }
    }
}
