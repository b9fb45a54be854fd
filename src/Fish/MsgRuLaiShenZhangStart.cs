using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat won the palm from fish fishId: its rounds and the chip it pays.
    /// </summary>
    public class MsgRuLaiShenZhangStart : MsgBase
    {
        public int seatId;
        public int fishId;
        public int rounds;
        public int chip;

        public MsgRuLaiShenZhangStart(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fishId = Int(result, "fishId");
            rounds = Int(result, "rounds");
            chip = Int(result, "chip");
        }
    }
}
