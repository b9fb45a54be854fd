using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Share info reply; the client reads nothing from it besides its arrival.
    /// </summary>
    public class MsgGetShareInfo : MsgBase
    {
        public MsgGetShareInfo(JObject obj)
        {
        }
    }
}
