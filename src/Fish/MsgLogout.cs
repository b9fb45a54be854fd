/*
 * Reads a logout notice. 'reason' comes from the top level of the message, not from 'result'. The
 * error code and info come from an optional 'error' object and stay 0 and null when it is absent.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;

    public class MsgLogout : MsgBase
    {
        public int code;
        public string info;
        public bool isForce;
        public bool isReload;
        public string reason;

        public MsgLogout(JObject obj) : base(obj)
        {
            this.reason = base.String(obj, "reason", "");
            JObject jobj = (JObject) obj.GetValue("error");
            if (jobj != null)
            {
                this.code = base.Int(jobj, "code", 0);
                this.info = base.String(jobj, "info", "");
            }
        }
    }
}
