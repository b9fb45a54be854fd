using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Recharge lucky wheel. activityStep: 0 idle, 1 offer received, 2 spun (resultRound and
    /// resultIndex known). shopList holds the product ids the wheel applies to; the activity is
    /// open while it is not empty.
    /// </summary>
    public static class ActivityLuckyWheelModel
    {
        public static bool isActivityOpen;
        public static int activityStep;
        public static int purchaseGold;
        public static int coupon;
        public static int purchaseMultiple;
        public static int smallReward;
        public static int bigReward;
        public static int resultRound;
        public static int resultIndex;
        public static int otherAddGold;
        public static List<List<int>> wheelInfo = new List<List<int>>();
        public static List<string> shopList = new List<string>();

        public static void SetGameData(MsgGameData msg)
        {
            if (msg.gameId != Global.gameId || msg.gdata == null)
                return;
            shopList = msg.gdata.lucky_wheel_shop_info;
            isActivityOpen = shopList.Count > 0;
        }
    }
}
