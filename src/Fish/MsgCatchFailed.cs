/*
 * Copies reason, fishId and bulletId out of the message's "result" object as ints, each from the
 * key of the same name.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgCatchFailed : MsgBase
    {
        public int reason;
        public int fishId;
        public int bulletId;

        public MsgCatchFailed(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            fishId = Int(result, "fishId");
            bulletId = Int(result, "bulletId");
        }
    }
}
