/*
 * Parses a monthly-membership reward reply into MsgGiftItem rewards, turning each "itemId" string
 * into a numeric id, and reads an optional artifact addition with its item id and ratio.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{

	public class MsgMonthMemReward : MsgBase
	{
		public int code;
		
		public List<MsgGiftItem> rewards = new List<MsgGiftItem>();
		
		public MsgArtifactAddition artifactAddition;
			
		public MsgMonthMemReward(JObject msgObj)
		{
			
			JObject result = (JObject)msgObj.GetValue("result");
			code = Int(result, "code", 0);
			JArray rewardsArr = (JArray)result.GetValue("reward");
			for (int i = 0; i < rewardsArr.Count; i++)
			{
				JObject data = (JObject)rewardsArr[i];
				int count = Int(data, "count", 0);
				string name = String(data, "itemId", "");
				int itemId = 0;
				// Ids are mapped here rather than through Config.GetItemId: "user:chip" gives 101,
				// "user:diamond" gives 102, and "item:N" gives N minus 10000, so "item:13104"
				// becomes 3104; any other name leaves 0.
				if(name == "user:chip")
				{
					itemId = 101;
				}
				else if(name == "user:diamond")
				{
					itemId = 102;
				}
				else if (name.Split(':')[0] == "item")
				{
					itemId = (int.Parse(name.Split(':')[1]) - 10000);
				}
				MsgGiftItem reward = new MsgGiftItem(itemId, count);
				rewards.Add(reward);
			}	
			// artifactAddition stays null unless artifact_addition is present and carries itemId.
			if(result["artifact_addition"] != null)
			{
				JObject artifactAdditionObj = (JObject)result.GetValue("artifact_addition");
				if(artifactAdditionObj["itemId"] != null)
				{
					artifactAddition = new MsgArtifactAddition();
					artifactAddition.itemId = Config.GetItemId((string)artifactAdditionObj.GetValue("itemId"));
					artifactAddition.ratio = (int)artifactAdditionObj.GetValue("ratio");
				}
			}
		}
	}
}
