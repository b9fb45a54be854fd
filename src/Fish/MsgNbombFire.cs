using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat threw its bomb towards (x, y).
    /// </summary>
    public class MsgNbombFire : MsgBase
    {
        public int seatId;
        public float x;
        public float y;

        public MsgNbombFire(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            x = Float(result, "x");
            y = Float(result, "y");
        }
    }
}
