using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Monthly check-in state; Sign.SetSignData takes it, nothing in it is read yet.
    /// </summary>
    public class MsgSiginUpdate : MsgBase
    {
        public MsgSiginUpdate(JObject obj)
        {
        }
    }
}
