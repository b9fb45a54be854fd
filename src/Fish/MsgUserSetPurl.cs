/*
 * Reads the reply code as an int and purl as a string from the message's "result" object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// New avatar url.
    /// </summary>
    public class MsgUserSetPurl : MsgBase
    {
        public int code;
        public string purl;

        public MsgUserSetPurl(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            purl = String(result, "purl");
        }
    }
}
