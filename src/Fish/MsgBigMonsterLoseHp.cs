using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The big Nian monster lost HP to a player. rewards is the drop as sent
    /// ([{"name":..,"count":..}, ...]); _rewards is the same drop as client items.
    /// </summary>
    public class MsgBigMonsterLoseHp : MsgBase
    {
        public int fishId;
        public long catchUserId;
        public long lose;
        public long leftHp;
        public JArray rewards;
        public List<MsgCommonItem> _rewards = new List<MsgCommonItem>();

        public MsgBigMonsterLoseHp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            fishId = Int(result, "fishId");
            catchUserId = Long(result, "catchUserId");
            lose = Long(result, "lose");
            leftHp = Long(result, "leftHp");
            rewards = result["rewards"] as JArray;
            if (rewards != null)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    JObject r = (JObject)rewards[i];
                    _rewards.Add(new MsgCommonItem(Config.GetItemId(String(r, "name")), Long(r, "count")));
                }
            }
        }
    }
}
