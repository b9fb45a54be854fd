/*
 * Turns each object of "gift_list" into a Package by copying and reshaping its fields. The
 * purchases left come from two counters, item icons are looked up through Config.GetItemIcon, and
 * the sold-out flag comes from an int. A null result, or a list that is missing or not an array,
 * leaves packages empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The gift store shelves, one package per entry of "gift_list" (same entry shape as the new
    /// gift store). title is the number of purchases left.
    /// </summary>
    public class MsgGiftStore : MsgBase
    {
        public class Item
        {
            public string icon;
            public string count;
        }

        public class Package
        {
            public string prodId;
            public int title;
            public string icon;
            public string desc;
            public int addition;
            public string tips;
            public int tipsType;
            public List<Item> items = new List<Item>();
            public string value;
            public int countdown;
            public int price;
            public string limit_type;
            public bool soldOut;
        }

        public List<Package> packages = new List<Package>();

        public MsgGiftStore(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            if (!(result?.GetValue("gift_list") is JArray giftList))
                return;
            // foreach casts every entry to JObject, so a non-object entry throws
            // InvalidCastException and NetCenter.Build drops the whole message.
            foreach (JObject gift in giftList)
            {
                Package pkg = new Package();
                pkg.prodId = String(gift, "productId");
                // Purchases left: an all_count of 5 and a bought_count of 2 give a title of 3.
                pkg.title = Int(gift, "all_count") - Int(gift, "bought_count");
                pkg.icon = String(gift, "pic");
                pkg.desc = String(gift, "desc");
                pkg.addition = Int(gift, "addition_chip");
                pkg.limit_type = String(gift, "limit_type");
                // tips holds the nested object itself, or null when "tips" is missing or is not an
                // object.
                JObject tips = gift.GetValue("tips") as JObject;
                pkg.tips = String(tips, "key");
                pkg.tipsType = Int(tips, "type");
                pkg.price = Int(gift, "price");
                if (gift.GetValue("items") is JArray items)
                {
                    foreach (JObject itemData in items)
                    {
                        Item item = new Item();
                        item.icon = Config.GetItemIcon(String(itemData, "itemId"));
                        // count is kept as text, so a count of 5000 becomes "5000".
                        item.count = Long(itemData, "count").ToString();
                        pkg.items.Add(item);
                    }
                }
                pkg.value = String(gift, "label_value");
                pkg.countdown = Int(gift, "countdown");
                // Only a soldOut value of 1 marks the package sold out; 0, 2 or any other value
                // reads as false.
                pkg.soldOut = Int(gift, "soldOut") == 1;
                packages.Add(pkg);
            }
        }
    }
}
