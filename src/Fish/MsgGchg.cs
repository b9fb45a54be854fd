/*
 * Copies the seat, its new gun level and the reason code from the message's "result" object into
 * public fields when constructed.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat switched its current gun level.
    /// </summary>
    public class MsgGchg : MsgBase
    {
        public int seatId;
        public int gLv;
        public int reason;

        public MsgGchg(JObject obj)
        {
            // Only the "result" object is read; the message's other top-level keys are ignored.
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            gLv = Int(result, "gLv");
            reason = Int(result, "reason");
        }
    }
}
