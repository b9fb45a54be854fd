using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// End (or death) of the big Nian monster: who caught it, the damage ranking of the event,
    /// the local player's damage and when the next one comes. Dates are kept as sent.
    /// </summary>
    public class MsgBigMonsterEnd : MsgBase
    {
        public int fishId;
        public long catchUserId;
        public JArray rankInfo;
        public long mineDamage;
        public long nextTs;
        public string startDate;
        public string endDate;

        public MsgBigMonsterEnd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            fishId = Int(result, "fishId");
            catchUserId = Long(result, "catchUserId");
            rankInfo = result["rankInfo"] as JArray;
            mineDamage = Long(result, "mineDamage");
            nextTs = Long(result, "nextTs");
            startDate = String(result, "startDate");
            endDate = String(result, "endDate");
        }
    }
}
