using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Tags of the data that changed on the server ("udata", "gdata", "item", "message").
    /// </summary>
    public class MsgUpdateNotify : MsgBase
    {
        public List<string> changes;

        public MsgUpdateNotify(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            changes = MsgJson.Get<List<string>>(result, "changes");
        }
    }
}
