/*
 * Parses the full hatch state. From "res" it reads the unlocked slot count, server time, and the
 * start and end stamps, then builds one HatchPit per entry in "positions". matureEndTime is built
 * alongside hatchPits and holds each slot's start time plus its remaining time.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
//拉取消息
namespace Fish
{
    public class MsgTotalHatchInfo : MsgBase
    {
        public int gameId;
        public int code;
        public int max_unlock;
        public long now_ts;
        public long st;
        public long et;
        public Dictionary<int, MatureEgg> matureEggs;
        public List<HatchPit> hatchPits;
        public List<HatchTaskInfo> hatchTaskInfos;
        public List<long> matureEndTime;
        public MsgTotalHatchInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            JObject res = (JObject)result.GetValue("res");
            // Without res only gameId and code are set, and every collection stays null.
            if (res == null)
                return;
            max_unlock = Int(res, "max_unlock", 0);
            now_ts = Long(res, "now_ts", 0);
            st = Long(res, "sts", 0);
            et = Long(res, "ets", 0);
            JArray positions = (JArray)res.GetValue("positions");
            if (positions != null)
            {
                hatchPits = new List<HatchPit>();
                matureEndTime = new List<long>();
                for (int i = 0; i < positions.Count; i++)
                {
                    JObject posit = (JObject)positions[i];
                    HatchPit hatchInfo = new HatchPit();
                    hatchInfo.eggId = Int(posit, "egg", 0);
                    hatchInfo.left = Long(posit, "left", 0);
                    hatchInfo.pos = Int(posit, "pos", 0);
                    hatchInfo.start_time = Long(posit, "sts", 0);

                    // With sts 1000 and left 300 this adds 1300, so matureEndTime[i] always pairs
                    // with hatchPits[i].
                    matureEndTime.Add(hatchInfo.start_time+hatchInfo.left);
                    hatchPits.Add(hatchInfo);
                }
            }
        }
    }
}
