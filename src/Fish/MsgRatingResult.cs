using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A user's feedback was received.
    /// </summary>
    public class MsgRatingResult : MsgBase
    {
        public int userId;

        public MsgRatingResult(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
        }
    }
}
