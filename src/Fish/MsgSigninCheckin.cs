using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reply to a monthly check-in; code 0 is success, with the rewards of the day.
    /// </summary>
    public class MsgSigninCheckin : MsgBase
    {
        public int code;
        public List<MsgGiftItem> rewards;

        public MsgSigninCheckin(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            rewards = MsgJson.Gifts(result, "rewards");
        }
    }
}
