using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Shop bonuses from the same reply as the purchase ratio: the artifact addition and, per
    /// product id, the theme item given on top ({"prodId": {"name","count"}}).
    /// </summary>
    public class MsgShopThemeAddition : MsgBase
    {
        public class Item
        {
            public string itemIcon;
            public string itemCount;
        }

        public int addition;
        public Dictionary<string, Item> items = new Dictionary<string, Item>();

        public MsgShopThemeAddition(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            addition = Int(result, "addition");
            if (result?.GetValue("items") is JObject products)
            {
                foreach (var product in products)
                {
                    JObject data = product.Value as JObject;
                    Item item = new Item();
                    item.itemIcon = Config.GetItemIcon(String(data, "name"));
                    item.itemCount = Long(data, "count").ToString();
                    items[product.Key] = item;
                }
            }
        }
    }
}
