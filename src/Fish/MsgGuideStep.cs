using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A committed guide mission and the next one (0 ends the guide).
    /// </summary>
    public class MsgGuideStep : MsgBase
    {
        public int userId;
        public int reason;
        public int next_mission_id;

        public MsgGuideStep(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            reason = Int(result, "reason");
            next_mission_id = Int(result, "next_mission_id");
        }
    }
}
