/*
 * Copies code, gameId, userId and rareGunId from the "result" object of a battery level-up
 * message, passing 0 as the default for each.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBattreryLevelUp : MsgBase
	{
		public int code;
		
		public int gameId;
		
		public int userId;
		
		public int rareGunId;
		
		public MsgNewBattreryLevelUp(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			code = Int(result, "code", 0);
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			rareGunId = Int(result, "rareGunId", 0);
		}
	}
}
