using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The dole (bankrupt discount) offer: two gifts, each with its gold, price, product id,
    /// top multiple and the multiples on its wheel; the extra items, the end time (unix seconds),
    /// whether a bought gift is waiting for its draw, and how to show it.
    /// </summary>
    public class MsgDoleUpdate : MsgBase
    {
        public class Gift
        {
            public long gold;
            public int price;
            public string prodId;
            public int maxMultiple;
            public List<float> multiples = new List<float>();
        }

        public Gift gift1;
        public Gift gift2;
        public long endTime;
        public bool needLottery;
        public int showType;
        public int wheelShowType;
        public int leftAddItemCount;
        public string leftAddItemIcon;
        public int rightAddItemCount;
        public string rightAddItemIcon;

        public MsgDoleUpdate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gift1 = ReadGift(result["gift1"] as JObject);
            gift2 = ReadGift(result["gift2"] as JObject);
            endTime = Long(result, "endTime");
            needLottery = Bool(result, "needLottery");
            showType = Int(result, "showType");
            wheelShowType = Int(result, "wheelShowType");
            leftAddItemCount = Int(result, "leftAddItemCount");
            leftAddItemIcon = String(result, "leftAddItemIcon");
            rightAddItemCount = Int(result, "rightAddItemCount");
            rightAddItemIcon = String(result, "rightAddItemIcon");
        }

        /// <summary>
        /// Null when the gift is absent.
        /// </summary>
        Gift ReadGift(JObject obj)
        {
            if (obj == null)
                return null;
            Gift gift = new Gift();
            gift.gold = Long(obj, "gold");
            gift.price = Int(obj, "price");
            gift.prodId = String(obj, "prodId");
            gift.maxMultiple = Int(obj, "maxMultiple");
            JArray arr = obj["multiples"] as JArray;
            if (arr != null)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    gift.multiples.Add((float)arr[i]);
                }
            }
            return gift;
        }
    }
}
