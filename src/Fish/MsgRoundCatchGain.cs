using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// One round of a boss fId: the round's chip and, per fish it took, the drops
    /// ({"fishId": [{"name","count"}]}).
    /// </summary>
    public class MsgRoundCatchGain : MsgBase
    {
        public int fId;
        public int round;
        public long chip;
        public Dictionary<int, List<MsgCommonItem>> catchFishes;

        public MsgRoundCatchGain(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            fId = Int(result, "fId");
            round = Int(result, "round");
            chip = Long(result, "chip");
            catchFishes = MsgJson.ItemsByFish(result?.GetValue("catchFishes"));
        }
    }
}
