/*
 * Parses a lucky turntable reply. The scalar fields come from 'result', and the optional 'rw'
 * object is copied into the rw dictionary property by property.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgLuckyTurnTable : MsgBase
    {
        public string action;
        public int code;
        public int gameId;
        public int index;
        public int luckyTurntableTimes;
        /// <summary>
        /// The values stay as raw JToken objects, so each caller converts them to the type it
        /// needs.
        /// </summary>
        public Dictionary<string, JToken> rw = new Dictionary<string, JToken>();
        public int userId;

        public MsgLuckyTurnTable(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.gameId = base.Int(jobj, "gameId", 0);
            this.userId = base.Int(jobj, "userId", 0);
            this.code = base.Int(jobj, "code", 0);
            this.index = base.Int(jobj, "index", 0);
            this.luckyTurntableTimes = base.Int(jobj, "luckyTurntableTimes", 0);
            this.action = base.String(jobj, "action", "");
            if (jobj["rw"] != null)
            {
                JObject jobj1 = (JObject) jobj.GetValue("rw");
                // JObject property names are unique, so Add never meets a duplicate key here. The
                // entries follow the order of the JSON object.
                foreach (KeyValuePair<string, JToken> pair in jobj1)
                {
                    this.rw.Add(pair.Key, pair.Value);
                }
            }
        }
    }
}
