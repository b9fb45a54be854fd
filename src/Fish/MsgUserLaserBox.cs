/*
 * Parses the reply to opening a laser box. It reads the header fields, boxType and code. On a zero
 * code, it copies each "reward" entry's name and count into a Rewards item.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	public class MsgUserLaserBox : MsgBase {

		public string action;
		public int gameId;
		public int userId;
		public string boxType;
		public int code;
		public List<Rewards> reward = new List<Rewards>();
		public MsgUserLaserBox(JObject obj){

			JObject result = (JObject)obj.GetValue("result");

			gameId = Int(result, "gameId");
			action = String(result, "action");;
			userId = Int(result, "userId");
			boxType = String(result, "boxType");
			code = Int(result, "code");
			JArray rewardList = (JArray)result.GetValue("reward");

			// On a nonzero code, reward stays the empty list created with the field.
			if(code==0){
				for (int i = 0; i < rewardList.Count; i++)
				{
					JObject member = (JObject)rewardList[i];
					Rewards rewards = new Rewards ();
					rewards.name = String (member, "name");
					rewards.count = Int (member, "count");
					reward.Add (rewards);

				}
			}
		}
		public class Rewards{

			public string name;
			public int count;

		}
	}
}
