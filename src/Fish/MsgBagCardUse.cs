/*
 * Reads the reply to using a bag item, copying code, itemId and userId from the reply's "result"
 * object into public fields.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	//礼盒开启改变点数道具
	public class MsgBagCardUse : MsgBase {

		public int code;
		public int itemId;
		public int userId;
		public MsgBagCardUse(JObject obj){

			JObject result = (JObject)obj.GetValue("result");


			//{
			//	"gameId": 7001,
			//	"userId": 10179,
			//	"code": 0,
			//	"itemId": 7047,
			//	"action": "bag",
			//	"method": "use"
			//}


			code = Int(result, "code");
			itemId = Int(result, "itemId");
			userId = Int(result, "userId");
		}

	}
}
