using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A competition drop from a fish: the fish id, its level (Count) and the dropped item name
    /// ("item:1xxxx").
    /// </summary>
    public class MsgCompetitionDrop : MsgBase
    {
        public int FishId;
        public int Count;
        public string Name;

        public MsgCompetitionDrop(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            FishId = Int(result, "FishId");
            Count = Int(result, "Count");
            Name = String(result, "Name");
        }
    }
}
