using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// One game config asked for by type; only the field of that type is filled: vip_desc gives
    /// configs (vip level to text), display_gun_crg guns, display_wing wings, big_nian nianRewards.
    /// </summary>
    public class MsgGameConfig : MsgBase
    {
        public string configType;
        public Dictionary<int, string> configs;
        public List<int> guns;
        public List<int> wings;
        public JToken nianRewards;

        public MsgGameConfig(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            configType = String(result, "configType");
            configs = MsgJson.Get<Dictionary<int, string>>(result, "configs");
            guns = MsgJson.Get<List<int>>(result, "guns");
            wings = MsgJson.Get<List<int>>(result, "wings");
            nianRewards = result?.GetValue("nianRewards");
        }
    }
}
