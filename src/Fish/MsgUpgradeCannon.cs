/*
 * Copies code, cannonId and level as ints from the message's "result" object, each from the key of
 * the same name.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A cannon raised to level.
    /// </summary>
    public class MsgUpgradeCannon : MsgBase
    {
        public int code;
        public int cannonId;
        public int level;

        public MsgUpgradeCannon(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            cannonId = Int(result, "cannonId");
            level = Int(result, "level");
        }
    }
}
