/*
 * Parses the reply to claiming a hatch task reward. It reads the header fields and task_id, then
 * turns each object in "rewards" into a MsgGiftItem. It uses the same key scan as the drop reply:
 * "count" sets the amount, and any other key's value is mapped through GetRewardId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace Fish
{
    public class MsgGetHatchTaskRewards : MsgBase
    {
        public int gameId;
        public int code;
        public int userId;
        public int task_id;
        public List<MsgGiftItem> rewards;
        public MsgGetHatchTaskRewards(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            userId = Int(result, "userId", 0);
            // Fields from res are read whatever value code holds; there is no early return.
            JObject res = (JObject)result.GetValue("res");
            task_id = Int(res, "task_id", 0);
            JArray rewards_json = (JArray)res.GetValue("rewards");

            // rewards stays null when the reply has no "rewards" array.
            if (rewards_json != null)
            {
                rewards = new List<MsgGiftItem>();
                for (int i = 0; i < rewards_json.Count; i++)
                {
                    int itemType = 0;
                    int itemCount = 0;
                    IEnumerator<KeyValuePair<string, JToken>> member = ((JObject)rewards_json[i]).GetEnumerator();
                    while (member.MoveNext())
                    {
                        string name = member.Current.Key;
                        JToken value2 = member.Current.Value;
                        if (name.Equals("count"))
                        {
                            itemCount = (int)member.Current.Value;
                        }
                        else
                            itemType = GetRewardId((string)member.Current.Value);
                    }
                    MsgGiftItem msgGiftItem = new MsgGiftItem(itemType, itemCount);
                    rewards.Add(msgGiftItem);
                }
            }
        }

        /// <summary>
        /// 101 for "user:chip" and 102 for "user:diamond". Otherwise the four characters from index
        /// 6 are parsed, so the string must be at least ten characters long.
        /// </summary>
        int GetRewardId(string reward_str)
        {
            if (reward_str.Equals("user:chip"))
            {
                return 101;
            }
            else if (reward_str.Equals("user:diamond"))
            {
                return 102;
            }
            else
            {
                return int.Parse(reward_str.Substring(6, 4));
            }
        }
    }
}
