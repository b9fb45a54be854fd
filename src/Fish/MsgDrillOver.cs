/*
 * Copies seatId and drillFishId out of the message's "result" object, each as an int from the key
 * of the same name.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgDrillOver : MsgBase
    {
        public int seatId;
        public int drillFishId;

        public MsgDrillOver(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            drillFishId = Int(result, "drillFishId");
        }
    }
}
