/*
 * Copies the ints bigNianVersion and leftTs out of the message's "result" object, each from the
 * key of the same name.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBigMonsterReady : MsgBase
    {
        public int bigNianVersion;
        public int leftTs;

        public MsgBigMonsterReady(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            bigNianVersion = Int(result, "bigNianVersion");
            leftTs = Int(result, "leftTs");
        }
    }
}
