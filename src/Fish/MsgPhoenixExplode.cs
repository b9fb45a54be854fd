using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A round of the dying phoenix fId: the round's chip and, per fish it took, the drops
    /// ({"fishId": [{"name","count"}]}).
    /// </summary>
    public class MsgPhoenixExplode : MsgBase
    {
        public int seatId;
        public int fId;
        public int round;
        public long chip;
        public Dictionary<int, List<MsgCommonItem>> catchFishes;

        public MsgPhoenixExplode(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fId = Int(result, "fId");
            round = Int(result, "round");
            chip = Long(result, "chip");
            catchFishes = MsgJson.ItemsByFish(result?.GetValue("catchFishes"));
        }
    }
}
