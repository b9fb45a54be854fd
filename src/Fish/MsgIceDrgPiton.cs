/*
 * Each class reads one reply of the IceBreaker action, and each constructor looks only inside the
 * "result" object. MsgIceDrgPiton reads the full-screen piton start id and count. MsgIceDrgShot
 * reads a shot's reason, seat, piton id and chip. The remaining four classes read only seatId, for
 * the seat lock and seat freeze replies. userId and gameId sit outside "result" in these messages
 * and are never kept.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    //全屏冰栓
    //{
    //    "result":{
    //        "ptStartId":154,
    //        "num":8
    //    },
    //    "action":"IceBreaker",
    //    "method":"piton",
    //    "gameId":7001
    //}
    //冰栓枪冰冻鱼
    //{
    //    "result":
    //        {
    //        "reason":6165,
    //        "seatId":7,
    //        "pitonId":125,
    //        "chip":1088
    //        },
    //        "userId":10030,
    //        "action":"IceBreaker",
    //        "method":"shot",
    //        "gameId":7001
    //}
    // 冰栓枪冰冻鱼时用于更新玩家信息玩家头像和加减币数值
    //{
    //    "userId":10054,
    //    "chip":10707,
    //    "level":11,
    //    "levelNext":12,
    //    "levelProgress":40,
    //    "levelProgressNext":40,
    //    "levelProgressMax":200,
    //    "isHigh":true
    //}
    //解冻
    //{
    //    "result":
    //    {
    //        "seatId":8
    //    },
    //    "userId":10031,
    //    "action":"IceBreaker",
    //    "method":"thaw",
    //    "gameId":7001
    //}
    //锁椅子
    //{
    //    "result":
    //    {
    //        "seatId":9
    //    },
    //        "userId":10031,
    //        "action":"IceBreaker",
    //        "method":"shlt",
    //        "gameId":7001
    //}
    //冻结座位
    //{
    //    "result":
    //    {
    //        "seatId":3
    //    },
    //        "userId":10030,
    //        "action":"IceBreaker",
    //        "method":"frozen",
    //        "gameId":7001
    //}
    //解冻座位
    //{
    //    "result":
    //    {
    //        "seatId":3
    //    },
    //        "userId":10030,
    //        "action":"IceBreaker",
    //        "method":"thaw",
    //        "gameId":7001
    //}
    #region 全屏冰封
    public class MsgIceDrgPiton : MsgBase
    {
        public int ptStartId;
        public int num;
        /// <summary>
        /// Reads ptStartId and num as plain ints, with no range check on num.
        /// </summary>
        public MsgIceDrgPiton(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            ptStartId = Int(result, "ptStartId");
            num = Int(result, "num");
        }
    }
    #endregion 

    #region 冰封指定鱼
    public class MsgIceDrgShot : MsgBase
    {
        public int reason;
        public int seatId;
        public int pitonId;
        public int chip;
        /// <summary>
        /// All four values come from "result". The shooter's userId beside it is not read.
        /// </summary>
        public MsgIceDrgShot(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            seatId = Int(result, "seatId");
            pitonId = Int(result, "pitonId");
            chip = Int(result, "chip");
        }
    }
    #endregion 

    #region 锁椅子
    /// <summary>
    /// Reads seatId from a reply shaped like the "shlt" sample above.
    /// </summary>
    public class MsgIceDrgShlt : MsgBase
    {
        public  int seatId;
        public MsgIceDrgShlt(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
        }
    }
    /// <summary>
    /// Same shape as MsgIceDrgShlt; only seatId is read.
    /// </summary>
    public class MsgIceDrgShltRmv : MsgBase
    {
        public int seatId;
        public MsgIceDrgShltRmv(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
        }
    }
    #endregion 

    #region 冰冻座位
    /// <summary>
    /// Reads seatId from a reply shaped like the "frozen" sample above.
    /// </summary>
    public class MsgIceDrgFrozen : MsgBase
    {
        public int seatId;
        public MsgIceDrgFrozen(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
        }
    }
    /// <summary>
    /// Reads seatId from a reply shaped like the "thaw" samples above.
    /// </summary>
    public class MsgIceDrgthaw : MsgBase
    {
        public int seatId;
        public MsgIceDrgthaw(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            seatId = Int(result, "seatId");
        }
    }
    #endregion 
}
