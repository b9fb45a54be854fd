using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A coin flipped in the mermaid mini game: the location, its win, the running total, the
    /// reward type and whether the game is over (isEnd 1).
    /// </summary>
    public class MsgMiniGameDraw : MsgBase
    {
        public int seatId;
        public int reason;
        public int isEnd;
        public int loc;
        public int win;
        public int totalWin;
        public int reward;

        public MsgMiniGameDraw(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            isEnd = Int(result, "isEnd");
            loc = Int(result, "loc");
            win = Int(result, "win");
            totalWin = Int(result, "totalWin");
            reward = Int(result, "reward");
        }
    }
}
