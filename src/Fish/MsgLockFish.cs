using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's lock (or fury) now targets fish fId.
    /// </summary>
    public class MsgLockFish : MsgBase
    {
        public int seatId;
        public int fId;

        public MsgLockFish(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fId = Int(result, "fId");
        }
    }
}
