using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A fish caught by a seat's bullet, with its drops and the direction it dies in, and the
    /// seat's bonus-fish count and pool after it (-1 when not sent).
    /// </summary>
    public class MsgCatchSuccess : MsgBase
    {
        public int seatId;
        public int bulletId;
        public int fishId;
        public int weaponId;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public float dirx;
        public float diry;
        public int boxId;
        public int lotteryFishNum;
        public long lotteryPool;

        public MsgCatchSuccess(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
            bulletId = Int(result, "bulletId");
            fishId = Int(result, "fishId");
            weaponId = Int(result, "weaponId");
            // [{"itemId":101,"itemCount":500}, ...]
            items = CommonItems(result, "items") ?? items;
            dirx = Float(result, "dirx");
            diry = Float(result, "diry");
            boxId = Int(result, "boxId");
            lotteryFishNum = Int(result, "lotteryFishNum", -1);
            lotteryPool = Long(result, "lotteryPool", -1);
        }
    }
}
