/*
 * Parses a bag item list reply. Only the first entry of the "tabs" array is read. Its name and
 * each of its items become one TabsArr holding ItemsArr entries, so each parse adds exactly one
 * tab.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	public class MsgItemList : MsgBase {
		public string action;
		public int gameId;
		public int userId;
		public List<TabsArr> tabs = new List<TabsArr>();
		public MsgItemList(JObject obj){

			JObject result = (JObject)obj.GetValue("result");

			gameId = Int(result, "gameId");
			action = String(result, "action");;
			userId = Int(result, "userId");

			// Indexes tabs at 0, so any further tabs in the reply are not read.
			JObject item = (JObject)result.GetValue("tabs")[0];
			TabsArr val = new TabsArr();
			val.name = (string)item.GetValue("name");
			JArray items = (JArray)item.GetValue("items");
			// Items keep the order of the "items" array.
			for(int i=0;i<items.Count;i++)
			{
				JObject itemsObj = (JObject)items[i];
				TabsArr.ItemsArr itemsArr = new TabsArr.ItemsArr();

				itemsArr.id = Int(itemsObj, "id");
				itemsArr.kindId = Int(itemsObj, "kindId");
				itemsArr.name = String(itemsObj, "name");
				itemsArr.count = Int(itemsObj, "count");
				// actions keeps the raw array; expireConf and singleMode are never filled here.
				itemsArr.actions = (JArray)itemsObj.GetValue("actions");
				itemsArr.expires = Int(itemsObj, "expires");
				itemsArr.special = String(itemsObj, "special");
				val.items.Add(itemsArr);
			}
			tabs.Add(val);

		}
		public class TabsArr
		{
			public  string name;
			public List<ItemsArr> items = new List<ItemsArr>();
			public class ItemsArr
			{
				public int id;
				public int kindId;
				public string name;
				public int count;
				public JArray actions;
				public string expireConf;
				public int expires;
				public int singleMode;
				public string special;
			}
		}
	}
}
