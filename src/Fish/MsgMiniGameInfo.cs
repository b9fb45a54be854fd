using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The local player's mini-game cards: how many are held (cardNum).
    /// </summary>
    public class MsgMiniGameInfo : MsgBase
    {
        public int cardNum;

        public MsgMiniGameInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            cardNum = Int(result, "cardNum");
        }
    }
}
