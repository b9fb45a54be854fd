using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat used a bomb (or super bomb), e.g. {"gameId":28,"seatId":1,"useDmd":0}; on refusal
    /// str is the tip's text key.
    /// </summary>
    public class MsgNbombBegin : MsgBase
    {
        public int seatId;
        public int reason;
        public bool isUseDiamond;
        public string str;

        public MsgNbombBegin(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            isUseDiamond = Bool(result, "useDmd");
            str = String(result, "str");
        }
    }
}
