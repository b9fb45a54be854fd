using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reply to the local player's shot: reason 0 when accepted, with the cost (gold) and the
    /// gold left (totalGold).
    /// </summary>
    public class MsgFireResponse : MsgBase
    {
        public int reason;
        public int bulletId;
        public int weaponId;
        public long gold;
        public long totalGold;

        public MsgFireResponse(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            bulletId = Int(result, "bulletId");
            weaponId = Int(result, "weaponId");
            gold = Long(result, "gold");
            totalGold = Long(result, "totalGold");
        }
    }
}
