using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The mini game's final spin: its reward type, win and the game's total.
    /// </summary>
    public class MsgMiniGameSpin : MsgBase
    {
        public int seatId;
        public int reason;
        public int reward;
        public int win;
        public int totalWin;

        public MsgMiniGameSpin(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            reward = Int(result, "reward");
            win = Int(result, "win");
            totalWin = Int(result, "totalWin");
        }
    }
}
