using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The lobby menu buttons to show, by name (e.g. "btn_help", "btn_code").
    /// </summary>
    public class MsgMenuList : MsgBase
    {
        public List<string> menus;

        public MsgMenuList(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            menus = MsgJson.Get<List<string>>(result, "menus");
        }
    }
}
