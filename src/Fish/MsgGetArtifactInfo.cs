using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The player's artifacts: id, state (above 1 when in effect) and bonus.
    /// </summary>
    public class MsgGetArtifactInfo : MsgBase
    {
        public class Item
        {
            public int itemId;
            public int state;
            public int addition;
        }

        public List<Item> items;

        public MsgGetArtifactInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            items = MsgJson.Get<List<Item>>(result, "items");
        }
    }
}
