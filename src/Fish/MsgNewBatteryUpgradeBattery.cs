/*
 * Reads a battery upgrade reply: userId from "result" and the code from its nested "ret" object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBatteryUpgradeBattery : MsgBase
	{
		public int code;
		
		public int userId;
		
		public int crgId;
		
		public int level;
		
		public MsgNewBatteryUpgradeBattery(JObject jobj)
		{
   			JObject result = (JObject)jobj["result"];
   			userId = Int(result, "userId", 0);
   			JObject ret = (JObject)result["ret"];
   			code = Int(ret, "code", 0);
   			// The battery id and new level are read only on a zero code; otherwise they stay 0.
   			if(code == 0)
   			{
   				crgId = (int)ret["batteryId"];
   				level = (int)ret["new_level"];
   			}
		}
	}
}
