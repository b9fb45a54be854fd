/*
 * Reads the wheel position after a purchase from result.ret.info. 'wheel_deep' goes to round and
 * 'wheel_index' goes to index.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;

    public class MsgLuckyWheelBuyResult : MsgBase
    {
        public int index;
        public int other_addition;
        public int round;

        public MsgLuckyWheelBuyResult(JObject jobj) : base(jobj)
        {
            // All three levels are cast and dereferenced without checks, so each must be present
            // as an object.
            JObject jobj1 = (JObject) ((JObject) ((JObject) jobj.GetValue("result")).GetValue("ret")).GetValue("info");
            this.round = base.Int(jobj1, "wheel_deep", 0);
            this.index = base.Int(jobj1, "wheel_index", 0);
            this.other_addition = base.Int(jobj1, "other_addition", 0);
        }
    }
}
