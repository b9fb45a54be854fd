using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The divine bull boss bar: its value against maxValue.
    /// </summary>
    public class MsgShenniu : MsgBase
    {
        public int type;
        public int value;
        public int maxValue;

        public MsgShenniu(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            type = Int(result, "type");
            value = Int(result, "value");
            maxValue = Int(result, "maxValue");
        }
    }
}
