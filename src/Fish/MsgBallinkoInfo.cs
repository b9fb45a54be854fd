/*
 * Parses the pin-ball info reply's result object with MsgBase's readers, so missing fields come
 * out as 0, false or an empty string.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Pin-ball board state: balls left, chips won so far and the chip pool of each bucket.
    /// </summary>
    public class MsgBallinkoInfo : MsgBase
    {
        public int ballNum;
        public long chipNum;
        public List<long> bucketPool = new List<long>();
        public int gameType;
        public bool is_buy_exchange;
        public int price;
        public string product_id;

        public MsgBallinkoInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            ballNum = Int(result, "ballNum");
            chipNum = Long(result, "chipNum");
            // bucketPool stays empty when the array is missing; otherwise the entries are added in
            // the reply's order.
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
            price = Int(result, "price");
            product_id = String(result, "product_id");
        }
    }
}
