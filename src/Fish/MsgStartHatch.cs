/*
 * Parses the reply to starting a hatch. The header fields come from "result"; egg id, remaining
 * time, slot and start time come from "res".
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
//发起孵蛋消息返回 
namespace Fish
{
    public class MsgStartHatch : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int eggId;
        public long left;
        public int position;
        public long sts;
        public MsgStartHatch(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            JObject res = (JObject)result.GetValue("res");
            eggId = Int(res, "egg", 0);
            left = Long(res, "left", 0);
            position = Int(res, "position", 0);
            // sts is read with Int and widened into the long field, so the value must fit in an
            // int.
            sts = Int(res, "sts", 0);
        }
    }
}
