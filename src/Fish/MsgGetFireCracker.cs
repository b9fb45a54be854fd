using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reply to the daily firecracker claim; reason 0 is success.
    /// </summary>
    public class MsgGetFireCracker : MsgBase
    {
        public int reason;

        public MsgGetFireCracker(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
        }
    }
}
