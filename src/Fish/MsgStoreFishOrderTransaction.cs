using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// An order for a product: its id, or on failure the text for the code ({"code": text}).
    /// </summary>
    public class MsgStoreFishOrderTransaction : MsgBase
    {
        public int code;
        public string prodId;
        public string orderId;
        public Dictionary<int, string> errorInfo;

        public MsgStoreFishOrderTransaction(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            prodId = String(result, "prodId");
            orderId = String(result, "orderId");
            errorInfo = MsgJson.Get<Dictionary<int, string>>(result, "errorInfo");
        }
    }
}
