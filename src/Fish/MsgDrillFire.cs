using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat fired its drill toward (x, y) in screen percent.
    /// </summary>
    public class MsgDrillFire : MsgBase
    {
        public int reason;
        public int seatId;
        public int drillFishId;
        public float x;
        public float y;

        public MsgDrillFire(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            seatId = Int(result, "seatId");
            drillFishId = Int(result, "drillFishId");
            x = Float(result, "x");
            y = Float(result, "y");
        }
    }
}
