using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The VIP top-up filled the gold up to toNum, artifactToNum of it from the artifact bonus.
    /// </summary>
    public class MsgVipAddChipTo : MsgBase
    {
        public long toNum;
        public int artifactToNum;

        public MsgVipAddChipTo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            toNum = Long(result, "toNum");
            artifactToNum = Int(result, "artifactToNum");
        }
    }
}
