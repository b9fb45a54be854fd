/*
 * Reads a battery change reply: userId from "result", the code from its "ret" object, and the
 * battery id and level from the first key and value of "cur_battery".
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBatteryChangeBattery : MsgBase
	{
		public int code;
		
		public int userId;
		
		public int crgId;
		
		public int level;
		
		public MsgNewBatteryChangeBattery(JObject jobj)
		{
   			JObject result = (JObject)jobj["result"];
   			userId = Int(result, "userId", 0);
   			JObject ret = (JObject)result["ret"];
   			code = Int(ret, "code", 0);
			foreach (var kv in (JObject)ret["cur_battery"])
			{
				crgId = int.Parse(kv.Key);
				level = (int)kv.Value;
				break;
			}
		}
	}
}
