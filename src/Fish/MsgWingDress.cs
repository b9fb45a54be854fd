using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The wing the user now wears; Wing.SetWingDress takes it.
    /// </summary>
    public class MsgWingDress : MsgBase
    {
        public int code;
        public int wingId;

        public MsgWingDress(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            wingId = Int(result, "wingId");
        }
    }
}
