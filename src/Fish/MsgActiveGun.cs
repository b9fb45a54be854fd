/*
 * Copies gameId, userId and crgId from result, then collects the crgIds array into activeGuns as
 * ints sorted in ascending order.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class MsgActiveGun : MsgBase
    {
        public int gameId;
        public int userId;
        public int crgId;
        public List<int> activeGuns;
		public MsgActiveGun(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            crgId = Int(result, "crgId");
            // crgIds must be present. A missing key gives a null JArray, and reading Count then
            // throws.
            JArray guns = (JArray)result["crgIds"];
            activeGuns = new List<int>();
            for(int i = 0; i < guns.Count; ++i)
            {
                activeGuns.Add((int)guns[i]);
            }
            activeGuns.Sort();
        }
    }
}
