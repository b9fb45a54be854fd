using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reply to joining a room; a non-zero reason means no table was found.
    /// </summary>
    public class MsgQuickStart : MsgBase
    {
        public int reason;

        public MsgQuickStart(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
        }
    }
}
