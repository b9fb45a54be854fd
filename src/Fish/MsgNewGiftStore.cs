/*
 * Parses the gift store list. Each gift becomes a Package holding display fields, a list of
 * display items, a countdown and a sold-out flag. Each package is filed by limit_type into exactly
 * one of dayLists, weekLists and monthLists, keeping the server's order within each list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewGiftStore : MsgBase
	{
		public class Item
		{
			public string icon;
			public string count;
			public bool special;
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
			public List<Item> items;
			public string value;
			public int countdown;
			public int price;
			public string buyType;
			public string limit_type;
			public bool soldOut;
		}
		
		public List<Package> packages;
		
		public List<Package> dayLists = new List<Package>();
		
		public List<Package> weekLists = new List<Package>();
		
		public List<Package> monthLists = new List<Package>();

		public MsgNewGiftStore(JObject jobj)
		{
			packages = new List<Package>();
			JObject result = (JObject)jobj.GetValue("result");
			JArray giftList = (JArray)result.GetValue("gift_list");
			for(int i = 0, imax = giftList.Count; i < imax; i++)
			{
				JObject giftData = (JObject)giftList[i];
				
				Package pkg = new Package();
				pkg.prodId = String(giftData, "productId", "");
				int bought = Int(giftData, "bought_count", 0);
				int all = Int(giftData, "all_count", 0);
				// title is the remaining count, all_count minus bought_count, so 10 and 3 give 7.
				pkg.title = all-bought;
				pkg.icon = String(giftData, "pic", "");
				pkg.desc = String(giftData, "desc", "");
				pkg.addition = Int(giftData, "addition_chip", 0);
				pkg.limit_type = String(giftData, "limit_type", "");
				JObject tipsObj = (JObject)giftData.GetValue("tips");
				if(tipsObj != null)
				{
					pkg.tips = String(tipsObj, "key", "");
					pkg.tipsType = Int(tipsObj, "type", 0);
				}
				
				pkg.price = Int(giftData, "price", 0);
				bool boss = false;
				
				pkg.items = new List<Item>();
				JArray itemsArr = (JArray)giftData.GetValue("items");
				for(int j = 0, jmax = itemsArr.Count; j < jmax; j++)
				{
					JObject itemData = (JObject)itemsArr[j];
					Item item = new Item();
					string itemId = String(itemData, "itemId", "");
					if(pkg.price > 0 && itemId == "user:chip")
					{
						item.icon = "gift_icon_gold";
					}
					
					// Items 13111 to 13114 share one entry with the "icon_crystal" icon: the first
					// one found is kept and any later ones in the same package are skipped, since
					// boss is reset for every package.
					if(itemId == "item:13111" || itemId == "item:13112" || itemId == "item:13113" || itemId == "item:13114")
					{
						if(boss)
						{
							continue;
						}
						boss = true;
						item.icon = "icon_crystal";
					}
					else if(itemId == "item:13104") // 怒气
					{
						item.icon = "icon_fury_none";
					}
					else
					{
						item.icon = Config.GetItemIcon(itemId);
					}
					
				
					
					
					int count = Int(itemData, "count", 0);
					// Counts are stored as abbreviated strings produced by Utils.AbbrWan.
					item.count = Utils.AbbrWan(count);
					
					// special is true only for the value 1, and soldOut below follows the same
					// rule.
					item.special = Int(itemData, "special", 0) == 1;
						
					pkg.items.Add(item);
				}
				
	
					
				
				pkg.value = String(giftData, "label_value", "");
				pkg.countdown = Int(giftData, "countdown", 0);
				
				
				pkg.buyType = String(giftData, "buy_type", "");
				pkg.soldOut = Int(giftData, "soldOut", 0) == 1;
				
				
				// Any value other than "perDay" or "perWeek", including a missing limit_type, puts
				// the package in monthLists.
				if (pkg.limit_type == "perDay")
				{
					dayLists.Add(pkg);
				}
				else if (pkg.limit_type == "perWeek")
				{
					weekLists.Add(pkg);
				}
				else
				{
					monthLists.Add(pkg);
				}
			}
		}
	}
}
