using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat used the freeze skill: reason 0 with the freeze start (server seconds) and whether
    /// diamonds paid for it; otherwise str names the refusal text.
    /// </summary>
    public class MsgFreeze : MsgBase
    {
        public int reason;
        public int seatId;
        public string str;
        public double frozenTime;
        public bool isUseDiamond;

        public MsgFreeze(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            seatId = Int(result, "seatId");
            str = String(result, "str");
            frozenTime = Double(result, "frozenTime", 0);
            isUseDiamond = Bool(result, "isUseDiamond");
        }
    }
}
