/*
 * Reads the status code at result.ret.code. Both 'result' and 'ret' must be present as objects.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;

    public class MsgLuckyWheelFinish : MsgBase
    {
        public int code;

        public MsgLuckyWheelFinish(JObject jobj) : base(jobj)
        {
            this.code = base.Int((JObject) ((JObject) jobj.GetValue("result")).GetValue("ret"), "code", 0);
        }
    }
}
