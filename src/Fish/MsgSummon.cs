using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat used the magic lamp, summoning fish group groupId; on refusal str is the tip's text
    /// key.
    /// </summary>
    public class MsgSummon : MsgBase
    {
        public int seatId;
        public int reason;
        public string groupId;
        public bool isUseDiamond;
        public string str;

        public MsgSummon(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            groupId = String(result, "groupId");
            isUseDiamond = Bool(result, "useDmd");
            str = String(result, "str");
        }
    }
}
