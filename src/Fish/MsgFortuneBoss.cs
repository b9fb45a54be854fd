using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// God-of-wealth progress: its type, level, value and the value of the next level.
    /// </summary>
    public class MsgFortuneBoss : MsgBase
    {
        public int type;
        public int level;
        public int value;
        public int maxValue;

        public MsgFortuneBoss(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            type = Int(result, "type");
            level = Int(result, "level");
            value = Int(result, "value");
            maxValue = Int(result, "maxValue");
        }
    }
}
