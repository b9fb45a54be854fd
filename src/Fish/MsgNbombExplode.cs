using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A bomb exploded at (x, y): the fish it killed with their gains ({"fishId": gain}) and the
    /// total win.
    /// </summary>
    public class MsgNbombExplode : MsgBase
    {
        public int seatId;
        public float x;
        public float y;
        public long win;
        public Dictionary<int, long> items;

        public MsgNbombExplode(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            x = Float(result, "x");
            y = Float(result, "y");
            win = Long(result, "win");
            items = MsgJson.Get<Dictionary<int, long>>(result, "items");
        }
    }
}
