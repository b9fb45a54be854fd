using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A fish bomb burst at location loc: the fish it killed with their gains ({"fishId": gain})
    /// and the total.
    /// </summary>
    public class MsgSbombBurst : MsgBase
    {
        public int seatId;
        public int weaponId;
        public int loc;
        public long gain;
        public Dictionary<int, long> items;

        public MsgSbombBurst(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            weaponId = Int(result, "weaponId");
            loc = Int(result, "loc");
            gain = Long(result, "gain");
            items = MsgJson.Get<Dictionary<int, long>>(result, "items");
        }
    }
}
