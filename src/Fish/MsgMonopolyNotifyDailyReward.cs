/*
 * Reads a daily-reward status notice from "result": gameId, userId and code on every parse, then,
 * only when code is zero, the use counts, remaining seconds, received flag, task id and reward
 * list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgMonopolyNotifyDailyReward : MsgBase
	{
		public int gameId;
		
		public int userId;
		
		public int code;
		
		public int totalCount;
		
		public int dayUseCount;
		
		public int task_id;
		
		public bool recvFlag;
		
		public int leftSeconds;
		
		public List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
			
		public MsgMonopolyNotifyDailyReward(JObject obj)
		{
			
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			code = Int(result, "code", 0);
			// On a nonzero code the counters, flag, task id and items keep their default values.
			if (code != 0)
			{
				return;
			}
			
			totalCount = Int(result, "totalCount", 0);
			dayUseCount = Int(result, "dayUseCount", 0);
			leftSeconds = Int(result, "leftSeconds", 0);
			recvFlag = Bool(result, "recvFlag", false);
			task_id = Int(result, "task_id", 0);
			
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
					// Unlike the claim reply, these items are only listed: no property event is
					// registered and evtId is left unset.
					items.Add(missionItem);
				}
			}
		}
	}
}
