using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Advanced pin-ball board: the normal board fields plus the three special balls A, B and C,
    /// each with its hit count, the hits it needs and its reward items.
    /// </summary>
    public class MsgBallinkoProInfo : MsgBallinkoInfo
    {
        public bool isReconnect;
        public int remain_buy_count;
        public int ballAHit;
        public int ballAMaxHit;
        public int ballBHit;
        public int ballBMaxHit;
        public int ballCHit;
        public int ballCMaxHit;
        public List<MsgCommonItem> rewardA;
        public List<MsgCommonItem> rewardB;
        public List<MsgCommonItem> rewardC;

        public MsgBallinkoProInfo(JObject obj) : base(obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            isReconnect = Bool(result, "isReconnect");
            remain_buy_count = Int(result, "remain_buy_count");
            ballAHit = Int(result, "ballAHit");
            ballAMaxHit = Int(result, "ballAMaxHit");
            ballBHit = Int(result, "ballBHit");
            ballBMaxHit = Int(result, "ballBMaxHit");
            ballCHit = Int(result, "ballCHit");
            ballCMaxHit = Int(result, "ballCMaxHit");
            rewardA = CommonItems(result, "rewardA");
            rewardB = CommonItems(result, "rewardB");
            rewardC = CommonItems(result, "rewardC");
        }
    }
}
