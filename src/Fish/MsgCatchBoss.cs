using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A boss caught by a seat: its chip gain and drops, and for round bosses the number of
    /// explosion rounds (with the awakened round and the round limit).
    /// </summary>
    public class MsgCatchBoss : MsgBase
    {
        public int seatId;
        public int fId;
        public int weaponId;
        public long gain;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public int rounds;
        public int awake_round;
        public int max_rounds;
        public bool isCarrierBall;
        public int boxId;

        public MsgCatchBoss(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fId = Int(result, "fId");
            weaponId = Int(result, "weaponId");
            gain = Long(result, "gain");
            // [{"itemId":101,"itemCount":5000}, ...]
            items = CommonItems(result, "items") ?? items;
            rounds = Int(result, "rounds");
            awake_round = Int(result, "awake_round");
            max_rounds = Int(result, "max_rounds");
            isCarrierBall = Bool(result, "isCarrierBall");
            boxId = Int(result, "boxId");
        }
    }
}
