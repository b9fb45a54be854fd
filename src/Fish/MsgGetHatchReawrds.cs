/*
 * Parses the reply to claiming a hatch reward. It reads the header fields first and stops on a
 * nonzero code. Otherwise it reads slot, egg, diamond cost and the acceleration flag from "res",
 * and turns each object in its "rewards" array into a MsgGiftItem. Keys that are numbers become
 * the item id directly. Other names go through GetRewardId, which maps a reward string to a
 * numeric id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
//领取孵蛋奖励 
namespace Fish
{
    public class MsgGetHatchReawrds : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int eggId;
        public long left;
        public int position;
        public long sts;
        public int egg;
        public bool is_accelerate;
        public int cost_diamond;
        public List<MsgGiftItem> rewards;
        public MsgGetHatchReawrds(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            // On a nonzero code nothing from "res" is read, so rewards stays null and every
            // res-derived field keeps its default.
            if (code != 0)
                return;
            JObject res = (JObject)result.GetValue("res");
            //              {
            //                  "gameId":7002,
            //"userId":7263763,
            //"code":0,
            //"res":{
            //                      "position":1,
            //"rewards":[
            //                          {
            //                              "43":0
            //                          }
            //],
            //"interacting":false,
            //"egg":1000,
            //"cost_diamond":3,
            //"is_accelerate":true
            //                  },
            //"action":"hatch","method":"getReward"
            //              }

            position = Int(res, "position", 0);
            egg = Int(res, "egg", 0);
            cost_diamond = Int(res, "cost_diamond", 0);
            is_accelerate = Bool(res, "is_accelerate", false);
            JArray rewards_json = (JArray)res.GetValue("rewards");
            if (rewards_json != null)
            {
                // The list is created only when "rewards" is present; otherwise rewards stays
                // null.
                rewards = new List<MsgGiftItem>();
                for (int i = 0; i < rewards_json.Count; i++)
                {
                    // Each reward object starts from type 0 and count 0, so an object missing a
                    // count yields a MsgGiftItem with count 0.
                    int itemType = 0;
                    int itemCount = 0;
                    // A numeric key is the reward id with its value as the count; every other key
                    // besides "count" is taken as the reward name; if an object has
                    // several such keys, the last one wins.
                    IEnumerator<KeyValuePair<string, JToken>> member = ((JObject)rewards_json[i]).GetEnumerator();
                    while (member.MoveNext())
                    {
                        string name = member.Current.Key;
                        JToken value2 = member.Current.Value;
                        if (name.Equals("count"))
                        {
                            // "count" overrides any count set earlier in the same object by a
                            // numeric key.
                            itemCount = (int)member.Current.Value;
                        }
                        else
                        {
                            int rewardId;
                            if (int.TryParse(name, out rewardId))
                            {
                                itemType = rewardId;
                                itemCount = (int)value2;
                            }
                            else
                                itemType = GetRewardId((string)member.Current.Value);
                        }
                    }
                    MsgGiftItem msgGiftItem = new MsgGiftItem(itemType, itemCount);
                    rewards.Add(msgGiftItem);
                }
            }
        }

        /// <summary>
        /// Maps "user:chip" to 101 and "user:diamond" to 102. Any other string yields the four
        /// characters starting at index 6, parsed as an int; for example, "abcdef1234" gives 1234.
        /// A string shorter than ten characters makes Substring throw.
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
