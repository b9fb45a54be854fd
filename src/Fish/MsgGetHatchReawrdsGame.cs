/*
 * Parses the reply to the hatch "drop" method. gameId, userId and code are always read, with no
 * early return on a nonzero code. Slot and rewards then come from "res". Each reward object is
 * scanned key by key: "count" sets the amount, and every other key's value goes through
 * GetRewardId. An object shaped like {"count":25,"name":"user:chip"} therefore becomes one
 * MsgGiftItem of type 101 with count 25.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace Fish
{
    /// <summary>
    /// Drop reward reply; when "res" is missing only the header fields and code are filled.
    /// </summary>
    public class MsgGetHatchReawrdsGame : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int eggId;
        public long left;
        public int position;
        public long sts;
        public List<MsgGiftItem> rewards;
        public MsgGetHatchReawrdsGame(JObject obj)
        {
            //{
            //    "gameId": 7002,
            //    "userId": 7263763,
            //    "code": 0,
            //    "res": {
            //    "position": 3,
            //    "interacting": false,
            //    "rewards": [
            //        {
            //        "count": 25,
            //          "name": "user:chip"
            //        }
            //  ]
            //}
            //}

            //          {
            //              "gameId":7002,
            //"userId":7263763,
            //"code":0,
            //"res":{
            //                  "position":5,
            //"interacting":false,
            //"rewards":[
            //                      {
            //                          "count":76,
            //"name":"user:chip"
            //                      }
            //]
            //              },
            //"method":"drop",
            //"action":"hatch"
            //          }
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            JObject res = (JObject)result.GetValue("res");
            if (res == null)
            {
                return;
            }
            position = Int(res, "position", 0);
            JArray rewards_json=(JArray)res.GetValue("rewards");
            if (rewards_json != null)
            {
                // rewards is created only when "rewards" exists, and stays null otherwise.
                rewards = new List<MsgGiftItem>();
                for (int i = 0; i < rewards_json.Count; i++)
                {
                    // Type and count reset to 0 for every reward object, so missing keys give 0.
                    int itemType=0;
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
                    MsgGiftItem msgGiftItem = new MsgGiftItem(itemType,itemCount);
                    rewards.Add(msgGiftItem);
                }
            }
        }
        /// <summary>
        /// "user:chip" gives 101 and "user:diamond" gives 102. Other strings are parsed from the
        /// four characters at index 6; for example, "abcdef2005" gives 2005.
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
