using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat turned its laser on; on refusal str is the tip's text key.
    /// </summary>
    public class MsgLaserUse : MsgBase
    {
        public int seatId;
        public int skillId;
        public int reason;
        public string str;

        public MsgLaserUse(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            skillId = Int(result, "skillId");
            reason = Int(result, "reason");
            str = String(result, "str");
        }
    }
}
