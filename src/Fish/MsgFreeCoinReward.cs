using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// One free coin claim (code 6: not available): its kind, the total gain (artifact part
    /// included), base chip and factor, the VIP bonus and the artifact bonus.
    /// </summary>
    public class MsgFreeCoinReward : MsgBase
    {
        public int code;
        public int type;
        public long gain;
        public long baseChip;
        public float factor;
        public int vipLevel;
        public long vipReward;
        public long artifactChip;
        public MsgArtifactAddition artifactItem;

        public MsgFreeCoinReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            type = Int(result, "type");
            gain = Long(result, "gain");
            baseChip = Long(result, "baseChip");
            factor = Float(result, "factor");
            vipLevel = Int(result, "vipLevel");
            vipReward = Long(result, "vipReward");
            artifactChip = Long(result, "artifactChip");
            // {"itemId":"item:13555","ratio":10}; stays null without an itemId.
            JObject addition = result["artifactItem"] as JObject;
            if (addition != null && addition["itemId"] != null)
            {
                artifactItem = new MsgArtifactAddition();
                artifactItem.itemId = Config.GetItemId(String(addition, "itemId"));
                artifactItem.ratio = Int(addition, "ratio");
            }
        }
    }
}
