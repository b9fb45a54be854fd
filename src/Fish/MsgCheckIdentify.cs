using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Real-name check result from the SDK: verified (1 when verified), the age, the login and
    /// charge limit codes (30003 not verified, 30004/30005 play limit), the play time left and
    /// the seconds until the next check. Reads "result" when the reply has one, else the object.
    /// </summary>
    public class MsgCheckIdentify : MsgBase
    {
        public int verified;
        public int age;
        public int login_limited_code;
        public int charge_limited_code;
        public int remaining_time;
        public int nextCheckTime;

        public MsgCheckIdentify(JObject obj)
        {
            JObject result = obj["result"] as JObject ?? obj;
            verified = Int(result, "verified");
            age = Int(result, "age");
            login_limited_code = Int(result, "login_limited_code");
            charge_limited_code = Int(result, "charge_limited_code");
            remaining_time = Int(result, "remaining_time");
            nextCheckTime = Int(result, "nextCheckTime");
        }
    }
}
