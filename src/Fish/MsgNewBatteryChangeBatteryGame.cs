/*
 * Reads an in-game battery change notice directly from "result", taking the code from "reason" and
 * the battery id from "batteryId", along with user, seat and level.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBatteryChangeBatteryGame : MsgBase
	{
		public int code;
		
		public int userId;
		
		public int seatId;
		
		public int crgId;
		
		public int level;
		
		public MsgNewBatteryChangeBatteryGame(JObject jobj)
		{
   			JObject result = (JObject)jobj["result"];
   			code = Int(result, "reason", 0);
   			userId = Int(result, "userId", 0);
   			seatId = Int(result, "seatId", 0);
   			crgId = Int(result, "batteryId", 0);
   			level = Int(result, "level", 0);
		}
	}
}
