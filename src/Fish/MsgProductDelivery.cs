using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The server delivered a paid product: its content ({"item name": count}), the chip and the
    /// artifact bonus.
    /// </summary>
    public class MsgProductDelivery : MsgBase
    {
        public bool isError;
        public string orderId;
        public string prodId;
        public int chip;
        public Dictionary<string, int> content2;
        public MsgArtifactAddition artifactAddition;

        public MsgProductDelivery(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            isError = Bool(result, "isError");
            orderId = String(result, "orderId");
            prodId = String(result, "prodId");
            chip = Int(result, "chip");
            content2 = MsgJson.Get<Dictionary<string, int>>(result, "content2");
            artifactAddition = MsgJson.Addition(result, "artifact_addition");
        }
    }
}
