using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Growth fund: whether it is bought (unlocked) and the two reward tables as the server sends
    /// them (cannon-level rewards and fund rewards).
    /// </summary>
    public class ActivityGrowthBigGift
    {
        public static ActivityGrowthBigGift inst = new ActivityGrowthBigGift();

        public bool isUnlock;
        public JArray gunUpReward;
        public JArray growUpFundReward;
    }
}
