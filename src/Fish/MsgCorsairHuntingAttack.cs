using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Result of one attack on the pirate: the attack kind, the damage (doubled when isDouble),
    /// the pirate's blood left and the items won.
    /// </summary>
    public class MsgCorsairHuntingAttack : MsgBase
    {
        public int code;
        public int attackType;
        public bool isDouble;
        public int hitValue;
        public long leftBlood;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();

        public MsgCorsairHuntingAttack(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            attackType = Int(result, "attackType");
            isDouble = Bool(result, "isDouble");
            hitValue = Int(result, "hitValue");
            leftBlood = Long(result, "leftBlood");
            // [{"itemId":101,"itemCount":5000}, ...]
            items = CommonItems(result, "items") ?? items;
        }
    }
}
