using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A fish tide is coming; only its arrival matters.
    /// </summary>
    public class MsgTideWarning : MsgBase
    {
        public MsgTideWarning(JObject obj)
        {
        }
    }
}
