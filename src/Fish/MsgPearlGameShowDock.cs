using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Whether the pearl gift event is open (its dock button shows).
    /// </summary>
    public class MsgPearlGameShowDock : MsgBase
    {
        public bool isOpen;

        public MsgPearlGameShowDock(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            isOpen = Bool(result, "isOpen");
        }
    }
}
