/*
 * Collects battery rewards into a map from gun id to count, parsing each id from the reward's
 * "name" string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBattreryReward : MsgBase
	{
		public int code;
		
		public int gameId;
		
		public int userId;
		
		public Dictionary<int, int> rewards = new Dictionary<int, int>();

		public MsgNewBattreryReward(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			code = Int(result, "code", 0);
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			JArray rewardArr = (JArray)result.GetValue("rewards");
			for (int i = 0; i < rewardArr.Count; i++)
			{
				JObject data = (JObject)rewardArr[i];
				int count = Int(data, "count", 0);
				// The id is the text after the first ":1" in the name, so "x:1005" splits into "x"
				// and "005", which parses as 5; a repeated gun id makes rewards.Add throw.
				int gunId = int.Parse(String(data, "name", "").Split(new string[]{":1"}, StringSplitOptions.None)[1]);
				rewards.Add(gunId, count);
			}
		}
	}
}
