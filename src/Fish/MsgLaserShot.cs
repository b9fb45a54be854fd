using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat fired its laser towards (x, y), given as fractions of the screen.
    /// </summary>
    public class MsgLaserShot : MsgBase
    {
        public int seatId;
        public float x;
        public float y;

        public MsgLaserShot(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            x = Float(result, "x");
            y = Float(result, "y");
        }
    }
}
