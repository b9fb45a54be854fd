using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A notice whose payload the client does not read.
    /// </summary>
    public class MsgAuPigBossUpdate : MsgBase
    {
        public MsgAuPigBossUpdate(JObject obj)
        {
        }
    }
}
