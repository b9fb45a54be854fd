/*
 * Copies a New Year battle state from "result", made up of scalar counts and flags, two maps from
 * string to integer, and a dead_award object. The two maps are iterated without presence checks,
 * so the reply has to include vipPrivilege and fishDrop objects.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewYearBattle : MsgBase
	{
		public int gameId;
		
		public int userId;
		
		public string action;
		
		public int small_firecrackers;
		
		public int big_firecrackers;
		
		public int can_get_sfirecracker;

		public int can_get_bfirecracker;
		
		public string nian_type;
		
		public int nian_hp;
		
		public int nian_full_hp;
		
		public int reason;
		
		public int isReceived;
		
		public int is_last_day;
		
		public int isUndead;
		
		public DeadAward dead_award;
		
		public class DeadAward
		{
			public int count;
			
			public string name;
		}

		public Dictionary<string, int> vipPrivilege = new Dictionary<string, int>();
		
		public Dictionary<string, int> fishDrop = new Dictionary<string, int>();
		
		public MsgNewYearBattle(JObject obj)
		{
			
			JObject result = (JObject)obj.GetValue("result");
			
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			action = String(result, "action", "");
			small_firecrackers = Int(result, "small_firecrackers", 0);
			big_firecrackers = Int(result, "big_firecrackers", 0);
			can_get_sfirecracker = Int(result, "can_get_sfirecracker", 0);
			can_get_bfirecracker = Int(result, "can_get_bfirecracker", 0);
			nian_type = String(result, "nian_type", "");
			nian_hp = Int(result, "nian_hp", 0);
			nian_full_hp = Int(result, "nian_full_hp", 0);
			reason = Int(result, "reason", 0);
			isReceived = Int(result, "isReceived", 0);
			is_last_day = Int(result, "is_last_day", 0);
			isUndead = Int(result, "isUndead", 0);
			foreach (KeyValuePair<string, JToken> kv in (JObject)result.GetValue("vipPrivilege"))
			{
				// Each value is parsed from its text, so 3 and "3" both give 3 and a fractional
				// value throws; keys cannot repeat because JObject property names are unique.
				vipPrivilege.Add(kv.Key, int.Parse(kv.Value.ToString()));
			}
			
			foreach (KeyValuePair<string, JToken> kv in (JObject)result.GetValue("fishDrop"))
			{
				fishDrop.Add(kv.Key, int.Parse(kv.Value.ToString()));
			}
			
			JObject resultObj = (JObject)result.GetValue("dead_award");
			// dead_award is created on every parse, so it is never null once the constructor
			// returns.
			dead_award = new DeadAward();
			dead_award.count = Int(resultObj, "count", 0);
			dead_award.name = String(resultObj, "name", "");
			
			
		}
	}
}
