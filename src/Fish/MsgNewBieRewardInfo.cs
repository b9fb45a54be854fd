/*
 * Builds newbie reward state for the current room from "result", which holds "rooms_order" and an
 * "info" object keyed by five-digit room ids. It sets whether the current room is last in the
 * order and whether info has an entry for it. It then sums lottery progress over the rooms up to
 * the current one that still have draws left. The first such room supplies lotteryCount, costChip
 * and the config lists, replacing any lists read from the current room's entry.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBieRewardInfo : MsgBase
	{
		public float rewardNum;
		
		public double costChip;
		
		public int lotteryCount;
		
		public List<double> costChipConfig;
		
		public List<float> rewardConfig;
		public long endTime;
		
		public bool isShow;
		
		public int rewardType;
		
		public List<int> roomList = new List<int>();
		

		public int curRoomLotteryCount;
		public int totalConfigLength;
		public int leftLotteryCount;
		public int totalLotteryCount;
		
		public bool isInitConfig; // 是否同步过配置 
		public bool isLastRoom;
		public bool isLotteryFinish;
		
		public int huanquCount;
		public MsgNewBieRewardInfo(JObject obj)
		{
			// 档位抽奖
			JObject result = (JObject)obj.GetValue("result");
			JObject info = (JObject)result.GetValue("info");
			JArray roomOrder = (JArray)result.GetValue("rooms_order");
			for (int i = 0; i < roomOrder.Count; i++)
			{
				roomList.Add((int)roomOrder[i]);
			}
			// The room key is the first five characters of Game.roomId as text, so a roomId of
			// 1234567 gives "12345".
			string curRoomId = Game.roomId.ToString().Substring(0, 5);
			// Only the last element of rooms_order counts as the last room.
			if (int.Parse(curRoomId) == roomList[roomList.Count - 1]) 
			{
				isLastRoom = true;
			}

			JObject huanqu = (JObject)info.GetValue(curRoomId);

			if (huanqu != null) 
			{
				isShow = true;
				curRoomLotteryCount = Int(huanqu, "lottery_count", 0);
				
				JArray costConfig = (JArray)huanqu.GetValue("cost_chip_conf");
				costChipConfig = new List<double>();
				for (int j = 0; j < costConfig.Count; j++)
				{
					costChipConfig.Add((double)costConfig[j]);
				}
				
				JArray arr = (JArray)huanqu.GetValue("fowfmpqfts");
				rewardConfig = new List<float>();
				for (int j = 0; j < arr.Count; j++)
				{
					rewardConfig.Add((float)arr[j]);
				}

			}
			else
			{
				isShow = false;
			}
			
			
			
			rewardNum = Float(info, "fowfmpqft", 0f);   // info中的奖励
			endTime = Long(info, "end_time", 0L);
			rewardType = Int(info, "show_type", 0);
			// 更新抽奖数量
			for (int i = 0; i < roomOrder.Count; i++)
			{
				int room = (int)roomOrder[i];
				JObject huanqu2 = (JObject)info.GetValue(room.ToString());
				// Rooms are filtered by numeric id, not by position in rooms_order, and a room
				// counts only while its lottery_count is below the length of its cost_chip_conf.
				if (huanqu2 != null && room <= int.Parse(curRoomId))
				{
					int lotCount = Int(huanqu2, "lottery_count", 0);
					JArray costConf = (JArray)huanqu2.GetValue("cost_chip_conf");
					JArray arr = (JArray)huanqu2.GetValue("fowfmpqfts");
					if (lotCount < costConf.Count)
					{
						totalLotteryCount += lotCount;
						totalConfigLength += costConf.Count;
						
						// Recomputed on each counted room: rooms with 2 of 5 and 1 of 3 draws used
						// give 8 - 3 = 5 left.
						leftLotteryCount = totalConfigLength - totalLotteryCount;
						
						if (!isInitConfig)
						{
							isInitConfig = true;
							lotteryCount = Int(huanqu2, "lottery_count", 0);
							costChip = Double(huanqu2, "cost_chip", 0);
							costChipConfig = new List<double>();
							for (int j = 0; j < costConf.Count; j++)
							{
								costChipConfig.Add((double)costConf[j]);
							}
							rewardConfig = new List<float>();
							for (int j = 0; j < arr.Count; j++)
							{
								rewardConfig.Add((float)arr[j]);
							}
						}
					}
				}
			}
		}
		
		
	}
}
