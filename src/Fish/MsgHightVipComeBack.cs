/*
 * Two replies for a high-VIP return event. MsgHighVipBackStatus reads the header and stops on a
 * nonzero code. It then reads uidType, leftSeconds, dayIndex, and seven day entries keyed "1" to
 * "7". MsgHighVipBackReward reads the header, stops on a nonzero code, then maps each reward's
 * name to an item id.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace Fish{
	public class MsgHighVipBackStatus : MsgBase  {

        public int gameId;
        public int userId;
        public int code;
        public int uidType;
        public int leftSeconds;
        public int dayIndex;
        public Dictionary<int, DayInfo> days;
        public MsgHighVipBackStatus(JObject obj) {
            JObject result = (JObject) obj.GetValue("result");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            code = Int(result, "code");
            if(code !=0)
                return;

            JObject res = (JObject) result.GetValue("res");
            uidType = Int(res, "uidType");
            leftSeconds = Int(res, "leftSeconds");
            dayIndex = Int(res, "dayIndex");

            // days is created only after a zero code, so it stays null on failure.
            days = new Dictionary<int, DayInfo>();
            JObject daysJson = (JObject) res.GetValue("days");
            // Looks up the keys "1" through "7" in order and stores each under the same integer
            // key.
            for (int i = 1; i < 8; i++)
            {
                JObject dayJ = (JObject) daysJson.GetValue(i.ToString());
                DayInfo day = new DayInfo();
                day.day = String(dayJ, "day");
                day.value = Int(dayJ, "value");
                day.state = Int(dayJ, "state");
                days.Add(i, day);
            }

        }
        public class DayInfo
        {

            public string day;
            public int value;
            /// <summary>
            /// target is not filled by the status parse and stays 0.
            /// </summary>
            public int target;
            public int state;
        }
    }

    public class MsgHighVipBackReward : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int dayIndex;
        public List<RewardItem> rewards;
        public MsgHighVipBackReward(JObject obj){
            JObject result = (JObject) obj.GetValue("result");

            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            code = Int(result, "code");

            if(code != 0)
                return;

            JObject res = (JObject) result.GetValue("res");
            dayIndex = Int(res, "dayIndex");
            // rewards is created only after a zero code, so it is null on failure.
            rewards = new List<RewardItem>();
            JArray rewardsJson = (JArray) res.GetValue("rewards");
            for (int i = 0; i < rewardsJson.Count; i++)
            {
                RewardItem reward = new RewardItem();
                JObject rewardJson = (JObject) rewardsJson[i];
                reward.itemCount = Int(rewardJson, "count");
                string name = String(rewardJson, "name");
                if(name == "user:chip"){
                    reward.itemId = 101;
                } else if(name == "user:diamond") {
                    reward.itemId = 102;
                } else {
                    // Other names are split on ":1", and the piece after it is parsed. "item:1234"
                    // splits into "item" and "234", giving 234.
                    reward.itemId = int.Parse(name.Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]);
                }
                rewards.Add(reward);
            }
        }

        public class RewardItem{
            public int itemId;
            public int itemCount;
        }
    }
}
