using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat fired a bullet toward (x, y) in screen percent; gold is that seat's gold after it.
    /// </summary>
    public class MsgFireBroadcast : MsgBase
    {
        public int seatId;
        public int bulletId;
        public float x;
        public float y;
        public long gold;

        public MsgFireBroadcast(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            bulletId = Int(result, "bulletId");
            x = Float(result, "x");
            y = Float(result, "y");
            gold = Long(result, "gold");
        }
    }
}
