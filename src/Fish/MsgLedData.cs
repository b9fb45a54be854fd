/*
 * Parses a scrolling announcement message. When "ts" is not the empty string, "text" is read as
 * one string into text_shuihu. Otherwise "text" is read as an array of objects, each copied into a
 * string-to-string dictionary. Any "params" object is copied property by property into param_s.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish{
	public class MsgLedData : MsgBase {
		public string action;
		public string scope;
		public string ts;
		public int gameId;
		public string text_shuihu = "";
		public List<Dictionary<string,string>> text = new List<Dictionary<string, string>>();
		/// <summary>
		/// param_s keeps raw JTokens, so values of any JSON type are passed through unconverted.
		/// </summary>
		public Dictionary<string,JToken> param_s = new Dictionary<string, JToken>();
		public MsgLedData(JObject obj){

			JObject result = (JObject)obj.GetValue("result");

			action = String(result, "action");;
			scope = String(result, "scope");;
			ts = String(result, "ts");;
			gameId = Int(result, "gameId");
			if (ts!="") {



				text_shuihu = String(result, "text");
			} else {
				JArray txt = (JArray)result.GetValue("text");
				if (txt != null) {
					for (int i = 0; i < txt.Count; i++) {

						Dictionary<string,string> t = new Dictionary<string, string> ();
						foreach (JToken member in txt[i]) {


							JProperty jp = (JProperty)member;
							// Each property's value is cast to string before it is stored under
							// the property name.
							t.Add (jp.Name, (string)jp.Value);
						}

						text.Add (t);
					}



				}
			}
			JToken param = result.GetValue("params");
			if (param != null) {
				
				foreach (JToken member in param) {
					JProperty jp = (JProperty)member;

					param_s.Add(jp.Name, jp.Value);

				}

			}



		}
			


	}
}
