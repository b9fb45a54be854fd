/*
 * Parses match schedule info. An open flag and a task value come from 'result'. An optional 'info'
 * array becomes MsgLobbyMatchInfoData entries, keyed by rid.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A holder for one rid together with its start and end values, read as longs.
    /// </summary>
    public class MsgLobbyMatchInfoData
    {
        public int rid;
        public long start;
        public long end;

        public MsgLobbyMatchInfoData(int _rid, long _start, long _end)
        {
            this.rid = _rid;
            this.start = _start;
            this.end = _end;
        }
    }

    public class MsgLobbyMatchInfo : MsgBase
    {
        public int bigPrizeTask;
        /// <summary>
        /// Keyed by rid. The dictionary is empty when 'info' is absent or empty.
        /// </summary>
        public Dictionary<int, MsgLobbyMatchInfoData> info = new Dictionary<int, MsgLobbyMatchInfoData>();
        public bool isRtMatchOpen;

        public MsgLobbyMatchInfo(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.isRtMatchOpen = base.Bool(jobj, "isRtMatchOpen", false);
            this.bigPrizeTask = base.Int(jobj, "bigPrizeTask", 0);
            JArray array = (JArray) jobj.GetValue("info");
            if (array != null)
            {
                int num = 0;
                while (num < array.Count)
                {
                    JObject jobj1 = (JObject) array[num];
                    long start = base.Long(jobj1, "start", (long) 0);
                    long end = base.Long(jobj1, "end", (long) 0);
                    int rid = base.Int(jobj1, "rid", 0);
                    MsgLobbyMatchInfoData data = new MsgLobbyMatchInfoData(rid, start, end);
                    // Add throws ArgumentException if two entries share a rid, so the reply must
                    // list each rid only once.
                    this.info.Add(rid, data);
                    num++;
                }
            }
        }
    }
}
