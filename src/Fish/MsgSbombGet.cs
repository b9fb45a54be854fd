using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat won a fish bomb from fish fishId that bursts burstTimes times.
    /// </summary>
    public class MsgSbombGet : MsgBase
    {
        public int seatId;
        public int fishId;
        public int burstTimes;

        public MsgSbombGet(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
            burstTimes = Int(result, "burstTimes");
        }
    }
}
