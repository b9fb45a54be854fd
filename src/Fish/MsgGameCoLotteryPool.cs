using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The golden pig's shared prize pool changed.
    /// </summary>
    public class MsgGameCoLotteryPool : MsgBase
    {
        public List<string> lotteryPool;

        public MsgGameCoLotteryPool(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            lotteryPool = MsgJson.Get<List<string>>(result, "lotteryPool");
        }
    }
}
