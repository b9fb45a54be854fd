using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's laser ended with its total win.
    /// </summary>
    public class MsgLaserEnd : MsgBase
    {
        public int seatId;
        public long win;

        public MsgLaserEnd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            win = Long(result, "win");
        }
    }
}
