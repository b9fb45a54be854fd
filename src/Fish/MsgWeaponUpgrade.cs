/*
 * Reads seatId, reason and gLv as ints, and reads the "consume" and "gain" objects through
 * MsgJson.Get into Amount, each carrying chip and dmd as longs.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat unlocked gun level gLv, paying consume and receiving gain.
    /// </summary>
    public class MsgWeaponUpgrade : MsgBase
    {
        public class Amount
        {
            public long chip;
            public long dmd;
        }

        public int seatId;
        public int reason;
        public int gLv;
        /// <summary>
        /// consume and gain have no initializers, so they hold whatever MsgJson.Get returns.
        /// </summary>
        public Amount consume;
        public Amount gain;

        public MsgWeaponUpgrade(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            gLv = Int(result, "gLv");
            consume = MsgJson.Get<Amount>(result, "consume");
            gain = MsgJson.Get<Amount>(result, "gain");
        }
    }
}
