/*
 * Reads the int reply code of a battery item use from the message's "result" object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBatteryItemUse : MsgBase
    {
        public int code;

        public MsgBatteryItemUse(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
