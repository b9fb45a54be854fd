using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The server asks for a rating; source is a Rating.Source value.
    /// </summary>
    public class MsgRatingPopup : MsgBase
    {
        public int source;

        public MsgRatingPopup(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            source = Int(result, "source");
        }
    }
}
