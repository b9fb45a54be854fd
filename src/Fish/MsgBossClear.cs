using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A notice whose payload the client does not read.
    /// </summary>
    public class MsgBossClear : MsgBase
    {
        public MsgBossClear(JObject obj)
        {
        }
    }
}
