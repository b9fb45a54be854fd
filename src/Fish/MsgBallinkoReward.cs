using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// One ball dropped: the bucket it starts from and the bucket it lands in.
    /// </summary>
    public class MsgBallinkoReward : MsgBase
    {
        public int code;
        public int ballNum;
        public int startPos;
        public int endPos;
        public long totalChip;

        public MsgBallinkoReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            ballNum = Int(result, "ballNum");
            startPos = Int(result, "startPos");
            endPos = Int(result, "endPos");
            totalChip = Long(result, "totalChip");
        }
    }
}
