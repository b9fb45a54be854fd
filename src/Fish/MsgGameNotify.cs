using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The module tips (red dots) as a whole. Each entry of "notifyList" is {"name","type","count","report"}, keyed here by name.
    /// </summary>
    public class MsgGameNotify : MsgBase
    {
        public Dictionary<string, NotifyBase> notifyList = new Dictionary<string, NotifyBase>();

        public MsgGameNotify(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            if (result?.GetValue("notifyList") is JArray list)
            {
                foreach (JObject item in list)
                {
                    NotifyBase notify = new NotifyBase();
                    notify._name = String(item, "name");
                    notify._type = Int(item, "type");
                    notify._count = Int(item, "count");
                    notify._report = Bool(item, "report");
                    notifyList[notify._name] = notify;
                }
            }
        }
    }
}
