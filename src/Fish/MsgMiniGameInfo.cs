using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Mini game info; MiniGame.SetMiniGameInfo takes it, nothing in it is read yet.
    /// </summary>
    public class MsgMiniGameInfo : MsgBase
    {
        public MsgMiniGameInfo(JObject obj)
        {
        }
    }
}
