/*
 * Reads only seatId from the reply's result object; nothing else in the payload is kept.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
	public class MsgBankRupt : MsgBase
    {
        public int seatId;
		public MsgBankRupt(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            seatId = Int(result, "seatId");
        }
    }
}
