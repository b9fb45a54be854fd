using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	//{
	//	"result":
	//    {
	//        "gameId":7001,

	//        "userId":10001,
	//        "seatId":0,

	//        "force":true
	//    },
	//        "action":"game",
	//        "method":"leave"
	//}
	public class MsgLeave : MsgBase {
		/// <summary>
		/// A leave-table notice for the seat at seatId.
		/// </summary>
		public int gameId;
		public int userId;
		public int seatId;
		public bool isForce=false;

		public MsgLeave(JObject obj){

			JObject result = (JObject)obj.GetValue("result");

			gameId = Int(result, "gameId");
			userId = Int(result, "userId");
			seatId = Int(result, "seatId");
			// Reads "force" as in the sample, and also accepts "isForce".
			isForce = Bool(result, "force") || Bool(result, "isForce");
		}

	}
}
