/*
 * Reads a combo bomb reply, keeping only "code" from the "result" object.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	//组合核弹
	public class MsgComboNbomb : MsgBase {

		public int code;


		public MsgComboNbomb(JObject obj){

			JObject result = (JObject)obj.GetValue("result");

			code = Int(result, "code");


		}

	}
}
