using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Result of breaking crystals: reason 0 with the spar gained.
    /// </summary>
    public class MsgCrystalResolve : MsgBase
    {
        public int reason;
        public long spar;

        public MsgCrystalResolve(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            spar = Long(result, "spar");
        }
    }
}
