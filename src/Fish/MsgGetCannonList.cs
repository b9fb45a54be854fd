using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The cannon in use and the unlocked cannons with their levels ({"cannonId": level}).
    /// </summary>
    public class MsgGetCannonList : MsgBase
    {
        public int cannonId;
        public Dictionary<int, int> cannons;

        public MsgGetCannonList(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            cannonId = Int(result, "cannonId");
            cannons = MsgJson.Get<Dictionary<int, int>>(result, "cannons");
        }
    }
}
