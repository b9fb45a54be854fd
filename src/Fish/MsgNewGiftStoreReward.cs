/*
 * Converts the "rwd" array of a gift-store reward reply into MsgGiftItem rewards, mapping each
 * name through Config.GetItemId.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewGiftStoreReward : MsgBase
	{
		public int code;
		
		public List<MsgGiftItem> rewards = new List<MsgGiftItem>();
			
		public MsgNewGiftStoreReward(JObject jobj)
		{
			JObject result = (JObject)jobj.GetValue("result");
			code = Int(result, "code", 0);
			
			JToken rwdData = result.GetValue("rwd");
			// A missing rwd leaves rewards empty, although code has already been read.
			if(rwdData == null)
				return;
			JArray rwd = (JArray)rwdData;
			for (int i = 0; i < rwd.Count; i++)
			{
				JObject r = (JObject)rwd[i];
				int itemId = Config.GetItemId(String(r, "name", ""));
				int count = Int(r, "count", 0);
				MsgGiftItem reward = new MsgGiftItem(itemId, count);
				rewards.Add(reward);
			}
		}
	}
}
