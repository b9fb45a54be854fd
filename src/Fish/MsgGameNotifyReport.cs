using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Module tips that changed, read as MsgGameNotify reads the whole list.
    /// </summary>
    public class MsgGameNotifyReport : MsgGameNotify
    {
        public MsgGameNotifyReport(JObject obj) : base(obj) { }
    }
}
