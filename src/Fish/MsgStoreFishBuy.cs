using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Result of buying a product: its content ({"item name": count}), the chip, the artifact
    /// bonus, or on failure the text for the code ({"code": text}).
    /// </summary>
    public class MsgStoreFishBuy : MsgBase
    {
        public int code;
        public string prodId;
        public int chip;
        public Dictionary<string, int> content2;
        public MsgArtifactAddition artifactAddition;
        public Dictionary<int, string> errorInfo;

        public MsgStoreFishBuy(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            prodId = String(result, "prodId");
            chip = Int(result, "chip");
            content2 = MsgJson.Get<Dictionary<string, int>>(result, "content2");
            artifactAddition = MsgJson.Addition(result, "artifact_addition");
            errorInfo = MsgJson.Get<Dictionary<int, string>>(result, "errorInfo");
        }
    }
}
