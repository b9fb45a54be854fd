/*
 * Reads the user id from the message's "result" object into userId.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBigMonsterNearEnd : MsgBase
    {
        public int userId;

        public MsgBigMonsterNearEnd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
        }
    }
}
