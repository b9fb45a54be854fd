/*
 * Client side of the new-user three-day gift, plus a small priority queue of popups.
 * ThreeDayGiftModel is a lazily created singleton whose first access registers three network
 * handlers, and each Req method sends the matching request. The info and LED replies update the
 * model's fields or LED queue and then fire EVT_REFRESH_THREE_DAY_UI. A successful reward reply
 * shows the rewards and requests the activity info again, so the day and claim state get
 * refreshed. PopUpQueue keeps windows ordered by priority, and StartPopTask opens and removes one
 * per call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class ThreeDayGiftConst
	{
		public static string MSG_ON_REWARD_INFO_BACK = "game_get_new_user_3day_gift_reward";
		public static string MSG_ON_ACT_INFO_BACK = "game_get_new_user_3day_gift_info";
		public static string MSG_ON_LED_INFO_BACK = "game_get_new_user_3day_gift_leds";
		public static string EVT_REFRESH_THREE_DAY_UI = "EVT_REFRESH_THREE_DAY_UI";
	}

	public class PopUpQueue
	{
		private class PopWinInfo : IComparer<PopWinInfo>
		{
			public string bundleName;
			public string prefabName;
			public int prority;

			public PopWinInfo(string bundleName, string prefabName, int prority)
			{
				this.prority = prority;
				this.bundleName = bundleName;
				this.prefabName = prefabName;
			}

			/// <summary>
			/// A lower prority sorts first; Show passes a throwaway instance to Sort only to supply
			/// this comparison.
			/// </summary>
			int IComparer<PopWinInfo>.Compare(PopWinInfo x, PopWinInfo y)
			{
				return x.prority - y.prority;
			}
		}

		/// <summary>
		/// Show looks prefabName up here, so a prefab missing from this table throws
		/// KeyNotFoundException.
		/// </summary>
		public static Dictionary<string, int> popPrority = new Dictionary<string, int>()
		{
			{ "3day_gift", 1 },
			{ "sign_in", 2 },
		};
		private static List<PopWinInfo> popWinList = new List<PopWinInfo>();

		public static void Show(string bundleName, string prefabName)
		{
			int prority = popPrority[prefabName];
			PopWinInfo info = new PopWinInfo(bundleName, prefabName, prority);
			popWinList.Add(info);
			// Example: adding sign_in and then 3day_gift leaves 3day_gift first. List.Sort is not
			// stable, so entries with equal priority may change order.
			popWinList.Sort(new PopWinInfo("", "", 0));
		}

		public static void ContinuePopTask()
		{
			StartPopTask();
		}

		/// <summary>
		/// Opens only the head entry and removes it; later entries wait for another call such as
		/// ContinuePopTask. An empty list does nothing.
		/// </summary>
		public static void StartPopTask()
		{
			if (popWinList.Count == 0) return;
			PopWinInfo info = popWinList[0];
			UIPopup.Load(info.bundleName, info.prefabName, false);
			popWinList.RemoveAt(0);
		}
	}

	public class ThreeDayGiftModel
	{
		private static ThreeDayGiftModel _inst;

		public static ThreeDayGiftModel inst
		{
			get
			{
				// The first read creates the instance and registers its listeners, so replies are
				// only handled after something has accessed inst.
				if (_inst == null)
				{
					_inst = new ThreeDayGiftModel();
					_inst.Init();
				}

				return _inst;
			}
		}

		/// <summary>
		/// One more than the server's reward_day, set in OnActInfoBack.
		/// </summary>
		public int reward_day;

		public bool isRewardGeted;

		// 0: 三日礼包活动中， 1: 活动过,背书阶段
		public bool isEndorse;

		/// <summary>
		/// Set to false whenever the activity info reply has a nonzero code.
		/// </summary>
		public bool canShow;

		public string nextPopType;

		public Queue<LedItem> ledItems = new Queue<LedItem>();

		public class LedItem
		{
			public string strLed;

			public LedItem(string name, string reward, int type)
			{

				// A reward made of digits followed by 万金币 is rewritten through the localized
				// format, keeping only the digits. Other reward text passes through unchanged.
				if (Regex.IsMatch(reward, @"(\d+)万金币"))
				{
					Match idMatch = Regex.Match(reward, @"(\d+)万金币");
					reward = string.Format(Config.Str("string_Xwanjinbi"), idMatch.Groups[1].Value);
				}

				// 服务器定义 show_type: 1 女神宝箱, 2 开服宝箱 其他提示
				if (type == 1)
				{
					strLed = string.Format(Config.Str("string_nvshenbaoxiang"), name, reward);
				}
				else
				{
					strLed = string.Format(Config.Str("string_kaifubaoxiang"), name, reward);
				}
			}
		}

		private void Init()
		{
			NetCenter.Listen(ThreeDayGiftConst.MSG_ON_REWARD_INFO_BACK, OnRewardInfoBack);
			NetCenter.Listen(ThreeDayGiftConst.MSG_ON_ACT_INFO_BACK, OnActInfoBack);
			NetCenter.Listen(ThreeDayGiftConst.MSG_ON_LED_INFO_BACK, OnLedInfoBack);
		}

		private void OnLedInfoBack(object obj)
		{
			// The queue is replaced by the reply's messages, kept in server order.
			ledItems.Clear();
			JObject jobj = (JObject)obj;
			JObject jResult = (JObject)jobj.GetValue("result");

			JArray jArray = (JArray)jResult.GetValue("msgs");
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jLedObj = (JObject)jArray[i];
				int showType = (int)jLedObj.GetValue("show_type");
				string userName = (string)jLedObj.GetValue("user_name");
				string rewardName = (string)jLedObj.GetValue("reward_name");
				ledItems.Enqueue(new LedItem(userName, rewardName, showType));
			}
			EventCenter.Trigger(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI);
		}

		public void Reset()
		{

		}

		private void OnActInfoBack(object obj)
		{
			JObject joResult = (JObject)((JObject)obj).GetValue("result");
			int code = (int)joResult.GetValue("code");
			if (code != 0)
			{
				canShow = false;
				EventCenter.Trigger(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI);
				return;
			}
			else
			{
				canShow = true;
				int showType = (int)joResult.GetValue("show_type");
				// show_type 1 means the endorse phase and any other value means the activity is
				// running. today_state 1 marks today's reward as taken. Example: a server
				// reward_day of 0 is stored as 1.
				isEndorse = showType == 1;
				reward_day = (int)joResult.GetValue("reward_day") + 1;
				int today_state = (int)joResult.GetValue("today_state");
				isRewardGeted = today_state == 1;
			}

			EventCenter.Trigger(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI);
		}

		private void OnRewardInfoBack(object obj)
		{
			JObject joResult = (JObject)((JObject)obj).GetValue("result");
			int code = (int)joResult.GetValue("code");
			// A failed claim returns silently, with no reward popup, no refresh event and no new
			// info request.
			if (code != 0)
			{
				return;
			}

			JArray jaReward = (JArray)joResult.GetValue("rewards");
			List<MsgGiftItem> rewardItems = new List<MsgGiftItem>();
			for (int i = 0; i < jaReward.Count; i++)
			{
				JObject checkin_rewards_jobj = (JObject)jaReward[i];

				// Server item names are mapped to client item ids before they are shown.
				MsgGiftItem item1 = new MsgGiftItem(Handler.GetItemIdInClient((string)checkin_rewards_jobj.GetValue("name")), (int)checkin_rewards_jobj.GetValue("count"));

				rewardItems.Add(item1);
			}
			MsgArtifactAddition artifactAddition = null;
			// An addition is passed to ShowReward only when the object and its itemId are both
			// present; otherwise null is passed.
			if (joResult["artifact_addition"] != null)
			{
				JObject joArtifactAddition = (JObject)joResult.GetValue("artifact_addition");
				if (joArtifactAddition["itemId"] != null)
				{
					artifactAddition = new MsgArtifactAddition();
					artifactAddition.itemId = Config.GetItemId((string)joArtifactAddition.GetValue("itemId"));
					artifactAddition.ratio = (int)joArtifactAddition.GetValue("ratio");
				}
			}
			GameReward.Inst.ShowReward(rewardItems, artifactAddition, true);
			ReqActInfo();
		}

		public void ReqGetReward()
		{
			NetSender.SendFishMsg("game", "get_new_user_3day_gift_reward");
		}

		public void ReqActInfo()
		{
			NetSender.SendFishMsg("game", "get_new_user_3day_gift_info");
		}

		public void ReqLedInfo()
		{
			NetSender.SendFishMsg("game", "get_new_user_3day_gift_leds");
		}
	}
}
