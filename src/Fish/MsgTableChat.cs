using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A table chat line; with isFace above 0, msg is an emoji id.
    /// </summary>
    public class MsgTableChat : MsgBase
    {
        public int seatId;
        public int isFace;
        public string msg;

        public MsgTableChat(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            isFace = Int(result, "isFace");
            msg = String(result, "msg");
        }
    }
}
