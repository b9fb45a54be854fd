using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// An interactive emote from seatId to toSeatId; on refusal str is the tip's text key.
    /// </summary>
    public class MsgTableSmile : MsgBase
    {
        public int code;
        public int seatId;
        public int toSeatId;
        public int smileId;
        public string str;

        public MsgTableSmile(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            seatId = Int(result, "seatId");
            toSeatId = Int(result, "toSeatId");
            smileId = Int(result, "smileId");
            str = String(result, "str");
        }
    }
}
