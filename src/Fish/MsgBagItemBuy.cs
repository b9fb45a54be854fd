/*
 * Reads a bag item purchase reply and keeps only the numeric code from "result"; the "resBuy" part
 * is not read.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	//子弹炸弹道具购买
	//{
	//	"result":
	//    {

	//		"code":7,
	//		"resBuy":
	//        {}},
	//		"action":"bag",
	//		"method":"buy",
	//		"gameId":7007
	//}
	//------------------------------
	public class MsgBagItemBuy : MsgBase {

		public int code;

		public MsgBagItemBuy(JObject obj){

			JObject result = (JObject)obj.GetValue("result");
			code = Int(result, "code");

		}

	}
}
