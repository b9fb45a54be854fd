using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A move on the pirate map: the move kind, the new position, the direction, the items won
    /// and, when the move meets a pirate (isPirate), the state of the pirate fight.
    /// </summary>
    public class MsgCorsairMove : MsgBase
    {
        public int code;
        public int moveType;
        public int nextPos;
        public float dirX;
        public float dirY;
        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public bool isPirate;
        public bool isOver;
        public long totalBlood;
        public long hurt;
        public long startTs;
        public int leftSeconds;
        public int hitTimes;
        public int type;
        public int round;
        public List<MsgCommonItem> pirateItems = new List<MsgCommonItem>();

        public MsgCorsairMove(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            moveType = Int(result, "moveType");
            nextPos = Int(result, "nextPos");
            dirX = Float(result, "dirX");
            dirY = Float(result, "dirY");
            // [{"itemId":101,"itemCount":5000}, ...]
            items = CommonItems(result, "items") ?? items;
            isPirate = Bool(result, "isPirate");
            isOver = Bool(result, "isOver");
            totalBlood = Long(result, "totalBlood");
            hurt = Long(result, "hurt");
            startTs = Long(result, "startTs");
            leftSeconds = Int(result, "leftSeconds");
            hitTimes = Int(result, "hitTimes");
            type = Int(result, "type");
            round = Int(result, "round");
            pirateItems = CommonItems(result, "pirateItems") ?? pirateItems;
        }
    }
}
