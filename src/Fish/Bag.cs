using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The player's bag: the item list from "item_list" ("item_list_recive"), kept up to date by
    /// the item counts of "chg" ("bag_item_change"), and the sell prices from the game data.
    /// </summary>
    public class Bag
    {
        public static Bag inst = new Bag();
        public static readonly List<BagItemInfo> itemArr = new List<BagItemInfo>();

        /// <summary>Chips paid per item sold, by server item id; null until the game data has it.</summary>
        public Dictionary<string, int> sellPrices;

        /// <summary>The list replaces the bag; an item the server sends no actions for keeps its config's.</summary>
        public void SetBagInfo(MsgItemList msg)
        {
            itemArr.Clear();
            foreach (var tab in msg.tabs)
            {
                foreach (var item in tab.items)
                {
                    var info = NewInfo(item.id, item.count);
                    info.expires = item.expires;
                    info.special = item.special ?? "";
                    if (item.actions != null && item.actions.Count > 0)
                    {
                        info.actions.Clear();
                        foreach (var action in item.actions)
                        {
                            info.actions.Add((string)action);
                        }
                    }
                    itemArr.Add(info);
                }
            }
            EventCenter.Trigger("item_list_recive");
        }

        public void SetGameData(MsgGameData msg)
        {
            if (msg.gdata.sellLists != null)
            {
                sellPrices = msg.gdata.sellLists;
            }
        }

        /// <summary>itm holds the new count of each changed item; a stack that reaches 0 leaves the bag.</summary>
        public void ChangeData(MsgChg msg)
        {
            if (msg.itm == null || msg.itm.Count == 0)
            {
                return;
            }
            foreach (var pair in msg.itm)
            {
                int itemId = ClientId(pair.Key);
                BagItemInfo info = GetItemInfoById(itemId);
                if (pair.Value <= 0)
                {
                    if (info != null)
                    {
                        itemArr.Remove(info);
                    }
                }
                else if (info == null)
                {
                    itemArr.Add(NewInfo(itemId + 10000, pair.Value));
                }
                else
                {
                    info.count = pair.Value;
                }
            }
            EventCenter.Trigger("bag_item_change");
        }

        public BagItemInfo GetItemInfoById(int itemId)
        {
            foreach (var info in itemArr)
            {
                if (info != null && info.itemId == itemId)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>Chips one item sells for, or 0 when the server lists no price.</summary>
        public int GetSellPrice(int itemId)
        {
            int price;
            if (sellPrices != null && sellPrices.TryGetValue((itemId + 10000).ToString(), out price))
            {
                return price;
            }
            return 0;
        }

        /// <summary>A stack from a server id; actions and icon default to the item's config.</summary>
        static BagItemInfo NewInfo(int serverId, int count)
        {
            var info = new BagItemInfo { id = serverId, itemId = ClientId(serverId), count = count };
            Config.Item config = Config.GetItem(info.itemId);
            if (config != null)
            {
                info.icon = config.icon ?? "";
                if (config.actions != null)
                {
                    info.actions.AddRange(config.actions);
                }
            }
            return info;
        }

        static int ClientId(int id)
        {
            return id > 10000 ? id - 10000 : id;
        }
    }
}
