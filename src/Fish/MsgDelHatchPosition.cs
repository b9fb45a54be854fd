/*
 * Parses the reply to stopping a hatch slot. The header fields come from "result", and the slot
 * number comes from its nested "res" object.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
//停止一个孵蛋槽位
//{
//    "gameId": 7002,
//    "userId": 7263763,
//    "code": 0,
//    "res": {
//        "position": 5,
//        "del_success": true
//    },
//    "action": "hatch",
//    "method": "delPosition"
//}
namespace Fish
{
    public class MsgDelHatchPosition : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int position;
        /// <summary>
        /// eggId, left and sts are not set by this constructor and keep their default of 0.
        /// </summary>
        public int eggId;
        public long left;
        public long sts;
        public MsgDelHatchPosition(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            // Fields in res are read whatever value code holds.
            JObject res = (JObject)result.GetValue("res");
            position = Int(res, "position", 0);
        }
    }
}
