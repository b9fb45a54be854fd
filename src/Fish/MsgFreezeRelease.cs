using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The freeze ended at releaseTime (server seconds).
    /// </summary>
    public class MsgFreezeRelease : MsgBase
    {
        public double releaseTime;

        public MsgFreezeRelease(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            releaseTime = Double(result, "releaseTime", 0);
        }
    }
}
