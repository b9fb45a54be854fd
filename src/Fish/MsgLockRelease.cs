using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat's lock (or fury) ended.
    /// </summary>
    public class MsgLockRelease : MsgBase
    {
        public int seatId;

        public MsgLockRelease(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
        }
    }
}
