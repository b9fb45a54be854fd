using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reply to a monthly check-in; code 0 is success.
    /// </summary>
    public class MsgSigninCheckin : MsgBase
    {
        public int code;

        public MsgSigninCheckin(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
