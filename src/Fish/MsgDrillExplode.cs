using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A drill bullet exploded at (x, y) in screen percent: the total gain and the gain of each
    /// fish killed ("items": {"fishId": gain}).
    /// </summary>
    public class MsgDrillExplode : MsgBase
    {
        public int userId;
        public int seatId;
        public int drillFishId;
        public int weaponId;
        public float x;
        public float y;
        public long gain;
        public Dictionary<int, long> items = new Dictionary<int, long>();

        public MsgDrillExplode(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            seatId = Int(result, "seatId");
            drillFishId = Int(result, "drillFishId");
            weaponId = Int(result, "weaponId");
            x = Float(result, "x");
            y = Float(result, "y");
            gain = Long(result, "gain");
            JObject fishes = result["items"] as JObject;
            if (fishes != null)
            {
                foreach (KeyValuePair<string, JToken> kv in fishes)
                {
                    items[int.Parse(kv.Key)] = (long)kv.Value;
                }
            }
        }
    }
}
