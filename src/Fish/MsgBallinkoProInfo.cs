using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Advanced pin-ball board: the normal board fields plus the three special balls A, B and C,
    /// each with its hit count, the hits it needs and its reward items.
    /// </summary>
    public class MsgBallinkoProInfo : MsgBase
    {
        public int ballNum;
        public long chipNum;
        public List<long> bucketPool = new List<long>();
        public int gameType;
        public bool is_buy_exchange;
        public bool isReconnect;
        public int price;
        public string product_id;
        public int remain_buy_count;
        public int ballAHit;
        public int ballAMaxHit;
        public int ballBHit;
        public int ballBMaxHit;
        public int ballCHit;
        public int ballCMaxHit;
        public List<MsgCommonItem> rewardA;
        public List<MsgCommonItem> rewardB;
        public List<MsgCommonItem> rewardC;

        public MsgBallinkoProInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            ballNum = Int(result, "ballNum");
            chipNum = Long(result, "chipNum");
            JArray pool = result["bucketPool"] as JArray;
            if (pool != null)
            {
                for (int i = 0; i < pool.Count; i++)
                {
                    bucketPool.Add((long)pool[i]);
                }
            }
            gameType = Int(result, "gameType");
            is_buy_exchange = Bool(result, "is_buy_exchange");
            isReconnect = Bool(result, "isReconnect");
            price = Int(result, "price");
            product_id = String(result, "product_id");
            remain_buy_count = Int(result, "remain_buy_count");
            ballAHit = Int(result, "ballAHit");
            ballAMaxHit = Int(result, "ballAMaxHit");
            ballBHit = Int(result, "ballBHit");
            ballBMaxHit = Int(result, "ballBMaxHit");
            ballCHit = Int(result, "ballCHit");
            ballCMaxHit = Int(result, "ballCMaxHit");
            rewardA = Items(result["rewardA"] as JArray);
            rewardB = Items(result["rewardB"] as JArray);
            rewardC = Items(result["rewardC"] as JArray);
        }

        /// <summary>
        /// [{"itemId":..,"itemCount":..}, ...] as items; null when the list is absent.
        /// </summary>
        List<MsgCommonItem> Items(JArray arr)
        {
            if (arr == null)
                return null;
            List<MsgCommonItem> items = new List<MsgCommonItem>();
            for (int i = 0; i < arr.Count; i++)
            {
                JObject item = (JObject)arr[i];
                items.Add(new MsgCommonItem(Int(item, "itemId"), Long(item, "itemCount")));
            }
            return items;
        }
    }
}
