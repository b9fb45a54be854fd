using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The user's wings: expiry time and state per wing id ({"wingId": value}).
    /// </summary>
    public class MsgUserWingInfo : MsgBase
    {
        public int code;
        public Dictionary<int, long> wingExpire;
        public Dictionary<int, int> wingState;

        public MsgUserWingInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            wingExpire = MsgJson.Get<Dictionary<int, long>>(result, "wingExpire");
            wingState = MsgJson.Get<Dictionary<int, int>>(result, "wingState");
        }
    }
}
