/*
 * Parses the activity panel list and the charge-activity reward reply from the server's result
 * object. MsgActivityUpdate wraps each activity entry in MsgActivityItemData, keeping its raw info
 * token and defaulting absent flags to 0. MsgActivityReward turns the charge reward object into a
 * map from item id to count.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 通用活动条目
	/// </summary>
	public class MsgActivityItemData
	{
		// 活动数据对象
		public JToken info;

		// 活动ID
		public string Id;

		// 活动名
		public string name;

		// 活动图标
		public string icon;

		// 活动是否开启
		public int isOpen;

		public int isNew;

        public MsgActivityItemData(JToken token, string id, string _name, string _icon, int is_open, int is_new)
		{
			info = token;
			Id = id;
			name = _name;
			icon = _icon;
			isOpen = is_open;
			isNew = is_new;
		}
    }

	/// <summary>
	/// 活动面板数据更新
	/// </summary>
	public class MsgActivityUpdate : MsgBase
	{
		// 活动面板内的活动列表
		public List<MsgActivityItemData> info = new List<MsgActivityItemData>();

		public MsgActivityUpdate(JObject obj)
		{
			JObject result = (JObject)obj["result"];
			JArray activitys = (JArray)result["info"];

			for (int i = 0; i < activitys.Count; ++i)
			{
				JObject entry = (JObject)activitys[i];
				JToken infoToken = null;
				if (entry["info"] != null)
				{
					infoToken = (JToken)entry.GetValue("info");
				}

				string id = "";
				if (entry["Id"] != null)
				{
					id = (string)entry.GetValue("Id");
				}

				string name = String(entry, "name");
				string icon = String(entry, "icon");

				int isNew = 0;
				if (entry["isNew"] != null)
				{
					isNew = (int)entry.GetValue("isNew");
				}

				int isOpen = 0;
				if (entry["isOpen"] != null)
                {
                    isOpen = (int)entry.GetValue("isOpen");
                }

				// The lowercase isopen key is checked second, so its value wins when both
				// spellings are present.
				if(entry["isopen"] != null)
                {
                    isOpen = (int)entry.GetValue("isopen");
                }
                
				// Entries with no Id, or with an empty Id, are dropped and never reach info, even
				// when they have a name and icon.
				if (id != "")
				{
					MsgActivityItemData data = new MsgActivityItemData(infoToken, id, name, icon, isOpen, isNew);

					info.Add(data);
				}
			}
		}
	}

	/// <summary>
	/// 领取活动奖励，只有充值活动有此协议
	/// </summary>
	public class MsgActivityReward : MsgBase
	{
		// 请求结果码
		public int code;

		// 活动ID
		public string activityId;
		// 以道具id为key， 道具个数为value的字典
		public Dictionary<int, int> rewards = new Dictionary<int, int>();

		public MsgActivityReward(JObject obj)
		{
			JObject result = (JObject)obj["result"];

			code = Int(result, "code");
			activityId = String(result, "activityId");

			// Only the charge activity fills rewards; for any other activityId the dictionary
			// stays empty. code is not checked before this parsing.
			if (activityId == "charge")
			{
				// 如果是充值活动
				JObject rewardsJO = (JObject)result["rwx"];

				var enumerator = rewardsJO.GetEnumerator();
				while(enumerator.MoveNext())
				{
					string key = enumerator.Current.Key;

					if (key.StartsWith("item:", System.StringComparison.Ordinal))
					{
						// Splits on the two-character separator ":1" and parses what follows it,
						// so item:11234 gives 1234. Keys that do not start with item: are ignored.
						int id = int.Parse(key.Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]);
						int count = (int)enumerator.Current.Value;
						rewards.Add(id, count);
					}
				}
			}
		}
	}
}
