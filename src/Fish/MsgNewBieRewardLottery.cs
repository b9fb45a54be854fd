/*
 * Reads userId, gameId, code and the float "rwd" from the "result" object of a lottery reply, with
 * userId read through Int into a long.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBieRewardLottery : MsgBase
	{
		public long userId;
		
		public int code;
		
		public int gameId;
		
		public float rwd;

		public MsgNewBieRewardLottery(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			userId = Int(result, "userId", 0);
			gameId = Int(result, "gameId", 0);
			code = Int(result, "code", 0);
			rwd = Float(result, "rwd", 0f);
		}
	}
}
