using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The locations the fish bomb will burst at.
    /// </summary>
    public class MsgSbombLoc : MsgBase
    {
        public List<int> locs;

        public MsgSbombLoc(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            locs = MsgJson.Get<List<int>>(result, "locs");
        }
    }
}
