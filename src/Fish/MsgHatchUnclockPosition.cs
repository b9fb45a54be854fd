/*
 * Parses the reply to unlocking a hatch slot, reading gameId and code from "result" and max_unlock
 * from "res".
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
//解锁一个坑位
namespace Fish
{
    public class MsgHatchUnclockPosition : MsgBase
    {
        public int gameId;
        public int code;
        public int max_unlock;
        public int eggId;
        public long left;
        public int position;
        public long sts;
        public MsgHatchUnclockPosition(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            JObject res = (JObject)result.GetValue("res");
            max_unlock = Int(res, "max_unlock", 0);
            // position is copied from max_unlock; max_unlock 4 gives position 4.
            position = max_unlock;
        }
    }
}
