using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The laser went through fish fId; when caught, items is what it dropped.
    /// </summary>
    public class MsgLaserHit : MsgBase
    {
        public int seatId;
        public int fId;
        public bool isCatched;
        public List<MsgCommonItem> items;

        public MsgLaserHit(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            fId = Int(result, "fId");
            isCatched = Bool(result, "isCatched");
            items = MsgJson.Items(result?.GetValue("items"));
        }
    }
}
