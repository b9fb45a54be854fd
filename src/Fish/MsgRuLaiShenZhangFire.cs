using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The palm struck: the fish it killed with their gains ({"fishId": gain}) and the total.
    /// </summary>
    public class MsgRuLaiShenZhangFire : MsgBase
    {
        public int seatId;
        public int weaponId;
        public long gain;
        public Dictionary<int, long> items;

        public MsgRuLaiShenZhangFire(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            weaponId = Int(result, "weaponId");
            gain = Long(result, "gain");
            items = MsgJson.Get<Dictionary<int, long>>(result, "items");
        }
    }
}
