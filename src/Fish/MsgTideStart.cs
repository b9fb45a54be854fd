using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A fish tide started; only its arrival matters.
    /// </summary>
    public class MsgTideStart : MsgBase
    {
        public MsgTideStart(JObject obj)
        {
        }
    }
}
