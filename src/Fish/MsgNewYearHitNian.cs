using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A torpedo hit the new-year beast: the damage, the rewards (rwx) and the artifact bonus.
    /// </summary>
    public class MsgNewYearHitNian : MsgBase
    {
        public int reason;
        public long damage;
        public List<MsgGiftItem> rwx;
        public MsgArtifactAddition artifactAddition;

        public MsgNewYearHitNian(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            if (reason != 0)
                return;
            damage = Long(result, "damage");
            rwx = MsgJson.Gifts(result, "rwx");
            artifactAddition = MsgJson.Addition(result, "artifact_addition");
        }
    }
}
