using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Free coin activity state: seconds until the next free coin, the coin it gives, and the
    /// roulette and dice counters.
    /// </summary>
    public class MsgFreeCoinGetInfo : MsgBase
    {
        public int freeCoinCounter;
        public long freeCoinGain;
        public int rouletteCounter;
        public int diceCounter;

        public MsgFreeCoinGetInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            freeCoinCounter = Int(result, "freeCoinCounter");
            freeCoinGain = Long(result, "freeCoinGain");
            rouletteCounter = Int(result, "rouletteCounter");
            diceCounter = Int(result, "diceCounter");
        }
    }
}
