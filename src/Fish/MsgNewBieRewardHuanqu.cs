/*
 * Copies userId, gameId and code from the "result" object of a reply, reading userId through Int
 * into a long field.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBieRewardHuanqu : MsgBase
	{
		public long userId;
		
		public int code;
		
		public int gameId;
		
		public float rwd;

		public MsgNewBieRewardHuanqu(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			userId = Int(result, "userId", 0);
			gameId = Int(result, "gameId", 0);
			code = Int(result, "code", 0);
		}
	}
}
