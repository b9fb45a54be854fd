using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Forge result: the new weapon level, or on failure the text for the reason
    /// ({"reason": text}).
    /// </summary>
    public class MsgWeaponForge : MsgBase
    {
        public int reason;
        public int level;
        public Dictionary<int, string> errorInfo;

        public MsgWeaponForge(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            level = Int(result, "level");
            errorInfo = MsgJson.Get<Dictionary<int, string>>(result, "errorInfo");
        }
    }
}
