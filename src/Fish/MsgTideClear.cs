using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The fish tide cleared the screen; only its arrival matters.
    /// </summary>
    public class MsgTideClear : MsgBase
    {
        public MsgTideClear(JObject obj)
        {
        }
    }
}
