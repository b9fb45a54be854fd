using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Golden pig state (above 0 while it runs) and the shared prize pool.
    /// </summary>
    public class MsgPigBossInfo : MsgBase
    {
        public int goldenPigState;
        public List<string> lotteryPool;

        public MsgPigBossInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            goldenPigState = Int(result, "goldenPigState");
            lotteryPool = MsgJson.Get<List<string>>(result, "lotteryPool");
        }
    }
}
