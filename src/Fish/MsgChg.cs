using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A change of a user's data: "ud" holds the new chip, diamond and charm values (-1 when
    /// unchanged; ud is null when absent), "itm" the new count of each changed item by id.
    /// </summary>
    public class MsgChg : MsgBase
    {
        public class Ud
        {
            public long chip = -1;
            public long diamond = -1;
            public int charm = -1;
            public int conch = -1;
        }

        public long userId;
        public Ud ud;
        public Dictionary<int, int> itm = new Dictionary<int, int>();

        public MsgChg(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Long(result, "userId");
            JObject udObj = result["ud"] as JObject;
            if (udObj != null)
            {
                ud = new Ud();
                ud.chip = Long(udObj, "chip", -1);
                ud.diamond = Long(udObj, "diamond", -1);
                ud.charm = Int(udObj, "charm", -1);
                ud.conch = Int(udObj, "conch", -1);
            }
            JObject itmObj = result["itm"] as JObject;
            if (itmObj != null)
            {
                foreach (KeyValuePair<string, JToken> kv in itmObj)
                {
                    // The server names items by its own id (client id + 10000); the readers use client ids.
                    int id = int.Parse(kv.Key);
                    itm[id > 10000 ? id - 10000 : id] = (int)kv.Value;
                }
            }
        }
    }
}
