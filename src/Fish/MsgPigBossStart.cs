using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The golden pig started, with the shared prize pool.
    /// </summary>
    public class MsgPigBossStart : MsgBase
    {
        public List<string> lotteryPool;

        public MsgPigBossStart(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            lotteryPool = MsgJson.Get<List<string>>(result, "lotteryPool");
        }
    }
}
