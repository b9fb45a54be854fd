/*
 * Parses the reply to a board move once the code is zero, reading the spin number, separate
 * mission prizes, the path of board positions, one reward group per move_reward_list entry and the
 * lottery count. Reward groups keep the server's order, so move_rewards[i] matches entry i of
 * move_reward_list even for "empty" entries. Item rewards are registered with
 * HandlerPlayerProperty as they are parsed, and a mission entry on the last mission also registers
 * MonopolyData.finalRewards.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgMonopolyMove : MsgBase
	{
		public int code;
			
		public int spinNum;
		
		public int lottery_count;
		
		public List<MonoPolyRewardItem> cur_mission_prize = new List<MonoPolyRewardItem>();
		
		public List<List<MonoPolyRewardItem>> move_rewards = new List<List<MonoPolyRewardItem>>();

		public int[] move_list;
		
		public MsgMonopolyMove(JObject jobj)
		{
			JObject resultObj = (JObject)jobj.GetValue("result");
			code = Int(resultObj, "code", 0);
			// On a nonzero code every list stays empty and move_list stays null.
			if (code != 0)
			{
				return;
			}
			
			JObject moveObj = (JObject)resultObj.GetValue("move_result");
			spinNum = Int(moveObj, "spin_num", 0);
			// Mission prizes get no event id here, unlike the per-step item rewards below.
			JArray missionPrize = (JArray)moveObj.GetValue("mission_prize"); //任务单独奖励
			if(missionPrize != null)
			{
				for (int i = 0; i < missionPrize.Count; i++)
				{
					var item = (JObject)missionPrize[i];
					int itemId = Config.GetItemId(String(item, "name", ""));
					int itemCount = Int(item, "count", 0);
					MonoPolyRewardItem missionItem = new MonoPolyRewardItem();
					missionItem.itemId = itemId;
					missionItem.itemCount = itemCount;
					cur_mission_prize.Add(missionItem);
				}
			}
			
			JArray moveList = (JArray)moveObj.GetValue("move_path_list");
			// Unlike the reward arrays, move_path_list is read with no null check, so a successful
			// reply has to carry it.
			move_list = new int[moveList.Count];
			for (int i = 0; i < moveList.Count; i++) {
				move_list[i] = (int)moveList[i];
			}
			
			JArray rewardList = (JArray)moveObj.GetValue("move_reward_list");
			if (rewardList != null)
			{
				for (int i = 0; i < rewardList.Count; i++)
				{
					JObject itemObj = (JObject)rewardList[i];
					var reward = new List<MonoPolyRewardItem>();
					//common empty mission ratio
					string type = String(itemObj, "type", "");
					// An "empty" entry still adds an empty list, which keeps indexes aligned with
					// move_reward_list.
					if (type == "empty")
					{
						move_rewards.Add(reward);
						continue;
					}
					
					int typeInt = 0;
					// "common" maps to 0, "ratio" to 1 and "mission" to 2; any other name falls
					// back to 0 and is parsed as a common item reward.
					switch(type)
					{
						case "common":
							typeInt = 0;
							break;
						case "ratio":
							typeInt = 1;
							break;
						case "mission":
							typeInt = 2;
							break;
						default:
							typeInt = 0;
							break;
					}							
					if (typeInt == 0 || typeInt == 2)
					{
						JArray rewardData = (JArray)itemObj.GetValue("reward");
						for (int j = 0; j < rewardData.Count; j++)
						{
							var item = (JObject)rewardData[j];
							int itemId = Config.GetItemId(String(item, "name", ""));
							int itemCount = Int(item, "count", 0);
							
							MonoPolyRewardItem newItem = new MonoPolyRewardItem();
							newItem.type = typeInt;
							newItem.itemId = itemId;
							newItem.itemCount = itemCount;
							newItem.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40, itemCount, itemId);
							reward.Add(newItem);
						}
						
						// Final rewards are registered only when a mission entry arrives and
						// MonopolyData.missionId equals the count of MonopolyData.mission_rewards;
						// with 5 mission rewards, missionId 5 triggers it and 4 does not. These
						// calls pass 0 as the first argument and their returned ids are not kept.
						if(typeInt == 2 && MonopolyData.missionId == MonopolyData.mission_rewards.Count)
						{
							List<MonoPolyRewardItem> finalRewards = MonopolyData.finalRewards;
							for(int j = 0; j < finalRewards.Count; ++j)
							{
								MonoPolyRewardItem finalItem = finalRewards[j];
								HandlerPlayerProperty.inst.RegisterPropertyEvent(0, finalItem.itemCount, finalItem.itemId);
							}
						}
					}
					else
					{
						// A ratio entry yields a single item with no id or count, carrying the
						// float from "reward" in addition.
						var ratio = new MonoPolyRewardItem();
						ratio.type = typeInt;
						ratio.addition = Float(itemObj, "reward", 0f);
						reward.Add(ratio);
					}
					
					move_rewards.Add(reward);
				}
			}
			lottery_count = Int(moveObj, "lottery_count", 0);
		}
	}
}
