/*
 * Reads one magic box draw from result.res: the position drawn, whether the round ended, and the
 * reward.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;

    public class magicSlotResult
    {
        public bool isRoundEnd;
        public int pos;
        public magicRewardItem reward;
    }

    public class MsgMagicSlotResult : MsgBase
    {
        public magicSlotResult slotResult;

        public MsgMagicSlotResult(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) ((JObject) obj.GetValue("result")).GetValue("res");
            JArray array = (JArray) jobj.GetValue("rewards");
            this.slotResult = new magicSlotResult();
            this.slotResult.pos = base.Int(jobj, "pos", 0);
            // isRoundEnd is true only when the int value is 1.
            this.slotResult.isRoundEnd = base.Int(jobj, "isRoundEnd", 0) == 1;
            this.slotResult.reward = new magicRewardItem();
            // Only the first element of 'rewards' is read, so the array must hold at least one
            // entry. Any further entries are ignored.
            JObject jobj1 = (JObject) array[0];
            this.slotResult.reward.count = base.Int(jobj1, "count", 0);
            this.slotResult.reward.name = base.String(jobj1, "name", "");
        }
    }
}
