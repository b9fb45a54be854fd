using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A notice whose payload the client does not read.
    /// </summary>
    public class MsgDoleReel : MsgBase
    {
        public MsgDoleReel(JObject obj)
        {
        }
    }
}
