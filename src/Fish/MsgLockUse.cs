using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A seat used the lock (or fury) skill, e.g. {"gameId":28,"seatId":1,"useDmd":0,"reason":0};
    /// useDmd tells whether diamonds paid for it, and on refusal str is the tip's text key.
    /// </summary>
    public class MsgLockUse : MsgBase
    {
        public int seatId;
        public int reason;
        public bool isUseDiamond;
        public string str;

        public MsgLockUse(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            isUseDiamond = Bool(result, "useDmd");
            str = String(result, "str");
        }
    }
}
