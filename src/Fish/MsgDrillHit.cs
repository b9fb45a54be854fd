using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The drill hit a fish; isCatched is 1 when the fish died, with its drops.
    /// </summary>
    public class MsgDrillHit : MsgBase
    {
        public int seatId;
        public int fishId;
        public int weaponId;
        public int isCatched;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();

        public MsgDrillHit(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
            weaponId = Int(result, "weaponId");
            isCatched = Int(result, "isCatched");
            // [{"itemId":101,"itemCount":500}, ...]
            items = CommonItems(result, "items") ?? items;
        }
    }
}
