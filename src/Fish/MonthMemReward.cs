using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// "game_update_auto_fire_end_ts": the month-card privilege of auto fire, until when it lasts
    /// (Unix seconds) for a user.
    /// </summary>
    public class MonthMemReward : MsgBase
    {
        public int userId;
        public long auto_fire_end_ts;

        public MonthMemReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            auto_fire_end_ts = Long(result, "auto_fire_end_ts");
        }
    }
}
