/*
 * Reads the lobby notice text from the reply's 'result' object, and keeps the empty string when
 * 'result' is absent.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;

    public class MsgLobbyNotice : MsgBase
    {
        public string notice = "";

        public MsgLobbyNotice(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            if (jobj != null)
            {
                this.notice = base.String(jobj, "notice", "");
            }
        }
    }
}
