/*
 * Copies spinBarValue, spinBarTotal and spinLeft from the message's "result" object, each as an
 * int read from the key of the same name.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Monopoly spin bar progress and the spins left.
    /// </summary>
    public class MsgMonopolyInfo : MsgBase
    {
        public int spinBarValue;
        public int spinBarTotal;
        public int spinLeft;

        public MsgMonopolyInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            spinBarValue = Int(result, "spinBarValue");
            spinBarTotal = Int(result, "spinBarTotal");
            spinLeft = Int(result, "spinLeft");
        }
    }
}
