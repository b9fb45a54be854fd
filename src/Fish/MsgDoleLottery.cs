using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The draw of a bought dole gift: the wheel index and multiple of each spin (index[1] is -1
    /// when there is no second spin), the gold won, an extra item and the artifact bonus.
    /// </summary>
    public class MsgDoleLottery : MsgBase
    {
        public List<int> index = new List<int>();
        public List<float> multiple = new List<float>();
        public long goldTotal;
        public int addItemCount;
        public string addItemName;
        public MsgArtifactAddition artifactAddition;

        public MsgDoleLottery(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            JArray indexArr = result["index"] as JArray;
            if (indexArr != null)
            {
                for (int i = 0; i < indexArr.Count; i++)
                {
                    index.Add((int)indexArr[i]);
                }
            }
            JArray multipleArr = result["multiple"] as JArray;
            if (multipleArr != null)
            {
                for (int i = 0; i < multipleArr.Count; i++)
                {
                    multiple.Add((float)multipleArr[i]);
                }
            }
            goldTotal = Long(result, "goldTotal");
            addItemCount = Int(result, "addItemCount");
            addItemName = String(result, "addItemName");
            // {"itemId":"item:13555","ratio":10}; stays null without an itemId.
            JObject addition = result["artifactAddition"] as JObject;
            if (addition != null && addition["itemId"] != null)
            {
                artifactAddition = new MsgArtifactAddition();
                artifactAddition.itemId = Config.GetItemId(String(addition, "itemId"));
                artifactAddition.ratio = Int(addition, "ratio");
            }
        }
    }
}
