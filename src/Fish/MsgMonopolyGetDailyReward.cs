/*
 * Turns a daily-reward claim reply into a list of MonoPolyRewardItem values, one per entry of the
 * "reward" array in "result", each with its item id, count and event id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{

	public class MsgMonopolyGetDailyReward : MsgBase
	{
		public int gameId;
		
		public int userId;
		
		public int code;
		
		public List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
			
		public MsgMonopolyGetDailyReward(JObject obj)
		{
			
			JObject result = (JObject)obj.GetValue("result");
			code = Int(result, "code", 0);
			// A nonzero code returns early, so items stays empty and no property events are
			// registered.
			if (code != 0)
			{
				return;
			}
			
			JArray rewards = (JArray)result.GetValue("reward");
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					var r = (JObject)rewards[i];
					int itemId = Config.GetItemId(String(r, "name", ""));
					int count = Int(r, "count", 0);
					MonoPolyRewardItem missionItem = new MonoPolyRewardItem();
					missionItem.itemId = itemId;
					missionItem.itemCount = count;
					// One registration happens per reward entry while parsing, and the id it
					// returns is stored on the item.
					missionItem.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, count, itemId);
					items.Add(missionItem);
				}
			}
		}
	}
}
