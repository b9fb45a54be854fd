using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Whether the player may still rename for free.
    /// </summary>
    public class MsgUserFreeSetName : MsgBase
    {
        public int code;

        public MsgUserFreeSetName(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
