/*
 * Reads only the code from the reply's result object; a missing or null code gives 0.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgArtifactUse : MsgBase
    {
        public int code;

        public MsgArtifactUse(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
