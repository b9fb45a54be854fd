/*
 * Reads the pack from the message's "result" object. The three privilege string lists and the
 * items list come through MsgJson.Get, and countdown, prodId, price and value are read as plain
 * fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The weapon privilege pack: its privileges (unlocked, locked, shown in turn), its product,
    /// price, value and items, and the seconds left.
    /// </summary>
    public class MsgWeaponPrivilege : MsgBase
    {
        /// <summary>
        /// One item of the pack, filled by MsgJson.Get from an entry of "items": icon, count, title
        /// and description.
        /// </summary>
        public class Item
        {
            public string itemIcon;
            public int itemCount;
            public string itemTitle;
            public string itemDesc;
        }

        /// <summary>
        /// The list fields have no initializers and hold whatever MsgJson.Get returns.
        /// </summary>
        public List<string> privilegeUnlocked;
        public List<string> privilegelocked;
        public List<string> privilegeLoop;
        public int countdown;
        public string prodId;
        public int price;
        public int value;
        public List<Item> items;

        public MsgWeaponPrivilege(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            privilegeUnlocked = MsgJson.Get<List<string>>(result, "privilegeUnlocked");
            privilegelocked = MsgJson.Get<List<string>>(result, "privilegelocked");
            privilegeLoop = MsgJson.Get<List<string>>(result, "privilegeLoop");
            countdown = Int(result, "countdown");
            prodId = String(result, "prodId");
            price = Int(result, "price");
            value = Int(result, "value");
            items = MsgJson.Get<List<Item>>(result, "items");
        }
    }
}
