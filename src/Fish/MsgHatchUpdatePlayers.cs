/*
 * Parses a push sent when another player enters or leaves, which updates mystical eggs. Each key
 * of "res" is parsed as a player id. That key's array of objects becomes a list of MysticalEgg,
 * filled from egg, sts, chip and pos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
//其他进入或者离开导致mystical蛋的更新
//{
//"gameId": 7002,
//"userId":7263763,
//"is_enter":true,
//"res":{
//    "7263764":[1001,1002,1003]

// }
//}
namespace Fish
{
    public class MsgHatchUpdatePlayers : MsgBase
    {
        public int gameId;
        public long userId;
        public bool isEnter;
        /// <summary>
        /// Keyed by player id and holding that player's eggs in array order. It stays null when
        /// "res" is absent.
        /// </summary>
        public Dictionary<long, List<MysticalEgg>> mysticalEggList;
        public MsgHatchUpdatePlayers(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            userId = Long(result, "userId", 0);
            isEnter = Bool(result, "is_enter", false);
            JObject res = (JObject)result.GetValue("res");
            if (res != null)
            {
                IEnumerator<KeyValuePair<string, JToken>> simpleTaskEnumerator = res.GetEnumerator();
                mysticalEggList = new Dictionary<long, List<MysticalEgg>>();
                while (simpleTaskEnumerator.MoveNext())
                {
                    // The key is parsed with int.Parse and then widened to the long dictionary
                    // key, so it must be a number that fits in an int.
                    int index = int.Parse(simpleTaskEnumerator.Current.Key);
                    JArray mysticalJson = (JArray)simpleTaskEnumerator.Current.Value;
                    List<MysticalEgg> mEggList = new List<MysticalEgg>();
                    for (int i = 0; i < mysticalJson.Count; i++)
                    {
                        // Each array element is cast to JObject and read by field name, so every
                        // element must be an object.
                        JObject member = (JObject)mysticalJson[i];
                        MysticalEgg mEgg = new MysticalEgg();
                        mEgg.eggId = Int(member, "egg", 0);
                        mEgg.sts = Long(member, "sts", 0);
                        mEgg.chip = Int(member, "chip", 0);
                        mEgg.pos = Int(member, "pos", 0);
                        mEggList.Add(mEgg);
                    }
                    mysticalEggList.Add(index, mEggList);
                }
            }

        }

    }
}
